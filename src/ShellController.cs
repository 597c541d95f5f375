/*
 * Lets the player drag the active shell with the mouse and release it to fire. Update calls
 * WorkWithMouse only while unpaused and while CurrentShellActive is set. Pressing starts a drag,
 * holding moves the shell toward the pointer through MoveToPoint, and releasing or crossing MaxY
 * calls Shoot. Shoot compares the drag length with DistanceForDraging: long enough drags spend
 * mana, launch the body and free ShellSpawner's current shell, while shorter ones destroy it. The
 * IPauseable callbacks set the pause flag that gates input handling in Update.
 */
using UnityEngine;
using System;
using Assets.Scripts.Core.InternalControllers;
using Assets.Scripts.Core.Accesories;
using Assets.Scripts.Core.EventController.Base;
using Assets.Scripts.Core.EventController.Events;
using Assets.Scripts.Core.EventController;


[RequireComponent(typeof(CircleCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]
public class ShellController : MonoBehaviour, IPauseable
{

    /// <summary>
    /// Shell positions where the drag began and where it was released; their distance and direction
    /// decide whether and where Shoot launches.
    /// </summary>
    private Vector3 StartDragingPosition = Vector3.zero;
    private Vector3 EndDragingPosition = Vector3.zero;
    public float DistanceForDraging = -5;
    public float ShootSpeed = 10;
    public float FollowingSpeed = 20;
    public float ForwardSpeed = 10;
    public float MinimumDeltaPosition;
    public float MaxY;

    public bool CurrentShellActive = false;

    /// <summary>
    /// Offset added to the pointer target so the shell sits away from the finger; MoveToPoint adds
    /// it again three more times to aim the rotation.
    /// </summary>
    public Vector3 DeltaForVision = new Vector3();

    private bool _draging = false;
    private Vector3 _lastMousePosition = new Vector3();
    /// <summary>
    /// Pointer movement over the last held frame, passed to Shoot on release.
    /// </summary>
    private Vector3 _lastDeltaPosition = new Vector3();
    bool _pause = false;


    public void DestroyMySelf()
    {
        // Shoot schedules this 1.5 s after launch, and the destroy waits one more second, so a
        // launched shell is removed 2.5 s after firing.
        GameManager.singleton.AchivmentNoMissSpells = false;
        Destroy(gameObject, 1f);
    }


    public void Start()
    {
        StartDragingPosition = transform.position;
    }

    private void clearLightRenderer()
    {
        GameObject.Find("LightRender").GetComponent<UILineRenderer>().Clear(1);
    }

    void Update()
    {
        if (InGame())
        {
            if (CurrentShellActive)
                WorkWithMouse();
        }
    }

    private void WorkWithMouse()
    {

        if (Input.GetMouseButton(0))
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);

            Vector3 mousePosition = Input.mousePosition;
            Vector3 currentDeltaPosition = Input.mousePosition - _lastMousePosition;
            // Derives a touch-like phase from the mouse: Began on the press frame, Moved when the
            // pointer moved more than one pixel (squared length above 1), otherwise Stationary.
            TouchPhase currentPhase = Input.GetMouseButtonDown(0) ? TouchPhase.Began : (currentDeltaPosition.sqrMagnitude > 1f ? TouchPhase.Moved : TouchPhase.Stationary);

            transform.position = new Vector3(transform.position.x, transform.position.y, 0);

            // ScreenToWorldPoint needs a depth, so z = 10 places the point ten units in front of
            // the camera before only x and y are kept.
            mousePosition.z = 10;
            Vector3 realWorldTouchPos = Camera.main.ScreenToWorldPoint(mousePosition);
            Vector2 followTouchPos = new Vector2(realWorldTouchPos.x, realWorldTouchPos.y);

            // Only a fresh press begins a drag, unless ForceDraging already set the flag, in which
            // case the shell follows without resetting its start position.
            if (currentPhase == TouchPhase.Began && !_draging)
            {
                StartDragingPosition = transform.position;
                _draging = true;
            }
            if (_draging)
            {
                EndDragingPosition = transform.position;
                FollowToTouchPosition(followTouchPos);
            }

            _lastMousePosition = Input.mousePosition;
            _lastDeltaPosition = currentDeltaPosition;
        }
        else
        {
            // Releasing after a drag fires once; clearing _draging first keeps later frames from
            // shooting again.
            if (_draging)
            {
                _draging = false;
                EndDragingPosition = transform.position;
                Shoot(_lastDeltaPosition);
            }
            transform.eulerAngles = Vector3.zero;
            _draging = false;
        }
    }

    private void WorkWithTouches()
    {
        WorkWithMouse();
    }

    public void DecrementManaForSpell()
    {
        PrefabController.DecrementCurrentMana(GetComponent<ShellSettings>().Mana);
        GameManager.singleton.UpdateMana();
    }

    public void ForceDraging()
    {
        _draging = true;
    }

    public void FollowToTouchPosition(Vector3 touchPos)
    {
        MoveToPoint(touchPos);
    }

    public void MoveToPoint(Vector3 point)
    {
        // Dragging the pointer above MaxY fires at once, as if released, using the shell's current
        // position as the drag end.
        if (point.y > MaxY)
        {
            Vector3 currentDeltaPosition = Input.mousePosition - _lastMousePosition;
            _lastMousePosition = Input.mousePosition;
            _lastDeltaPosition = currentDeltaPosition;
            EndDragingPosition = transform.position;
            Shoot(_lastDeltaPosition);
            return;
        }

        // The shell moves at most FollowingSpeed units per second toward the offset pointer, so it
        // trails behind fast drags.
        point = point + DeltaForVision;
        float step = FollowingSpeed * Time.deltaTime;

        transform.position = Vector3.MoveTowards(transform.position, point, step);

        // Rotation aims at a point pushed further along DeltaForVision, with the horizontal
        // difference doubled; for example dx = 1 and dy = 2 become atan2(2, 2) = 45°, and minus 90
        // gives -45°, so the sprite's up axis faces the target.
        point = point + 3 * DeltaForVision;
        float deltaX = (point.x - transform.position.x);
        deltaX = deltaX * 2;

        float deltaY = (point.y - transform.position.y);
        
        // When the target coincides with the shell there is no direction to face, so the rotation
        // resets to upright.
        if (Math.Abs(deltaX) + Math.Abs(deltaY) > 0)
        {
            float angle = (float)Math.Atan2(deltaY, deltaX) * Mathf.Rad2Deg - 90;
            transform.eulerAngles = new Vector3(0, 0, angle);
        }
        else
        {
            transform.eulerAngles = Vector3.zero;
        }

    }

    public void Shoot(Vector3 deltaPosition)
    {
        // Drag length is measured in world units between the shell's start and release positions,
        // not in screen pixels.
        float length = Vector3.Distance(StartDragingPosition, EndDragingPosition);
        if (length >= DistanceForDraging)
        {
            DecrementManaForSpell();
            ShellSpawner.Singleton.DecrementCurrentSpecialShell();
            // Launch direction is the drag from start to release, at a constant ShootSpeed
            // whatever the drag length.
            GetComponent<Rigidbody2D>().velocity = (EndDragingPosition - StartDragingPosition).normalized * ShootSpeed;
            CurrentShellActive = false;
            ShellSpawner.Singleton.CurrentShell = null;
            Invoke("DestroyMySelf", 1.5f);
        }
        else
        {
            // A too-short drag cancels the shell without spending mana and frees the spawner's
            // current-shell slot.
            Destroy(gameObject);
            CurrentShellActive = false;
            ShellSpawner.Singleton.CurrentShell = null;
            ShellSpawner.Singleton.StopCircleRendered();
        }
    }

    /// <summary>
    /// Sets velocity toward the target without touching mana, the spawner or the drag state.
    /// </summary>
    public void ShootToPoint(Vector3 target)
    {
        Vector3 direction = target - transform.position;
        GetComponent<Rigidbody2D>().velocity = direction.normalized * ShootSpeed;
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
    }
 
    public void OnTriggerExit2D(Collider2D collision)
    {
    }

    /// <summary>
    /// Entering a ShellBlock with chain light enabled adds a point to the light line and clears it
    /// 0.8 s later; any other trigger clears the no-miss achievement flag.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("ShellBlock"))
        {
            if (GetComponent<ShellSettings>().LightMinionsDamageCount > 0)
            {
                GameObject.FindObjectOfType<UILineRenderer>().AddPosition(transform.position);
                Invoke("ClearLight", 0.8f);
            }
        }
        else {
            GameManager.singleton.AchivmentNoMissSpells = false;
        }
    }

    public void ClearLight()
    {
        GameObject.FindObjectOfType<UILineRenderer>().Clear(1);
    }


    public void OnCollisionStay2D(Collision2D collision)
    {   
    }

    public void OnCollisionExit2D(Collision2D collision)
    {
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
    }



    public bool InGame()
    {
        return !_pause;
    }

    public void OnPauseGame()
    {
        _pause = true;        
    }

    /// <summary>
    /// Losing and winning stop input the same way as pausing; only OnPlayGame turns it back on.
    /// </summary>
    public void OnLoseGame()
    {
        _pause = true;
    }

    public void OnWinGame()
    {
        _pause = true;
    }

    public void OnPlayGame()
    {
        _pause = false;
    }
}
