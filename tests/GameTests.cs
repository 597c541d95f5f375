using System.Collections.Generic;
using Xunit;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core.Accesories;
using Assets.Scripts.Core.EventController;
using Assets.Scripts.Core.EventController.Events;
using Assets.Scripts.Core.InternalControllers;
using Assets.Scripts.WizzardSwipeEngine;
using Object = UnityEngine.Object;

// The tests share the stand-in's static scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // The camera maps screen (x, y) to world (x - 5, y - 5); the spawner stands at screen (5, 1).
    readonly ShellSpawner spawner;
    readonly GameManager manager;
    readonly LineRenderer line;

    public GameTests()
    {
        // Resets the scene, scheduled actions, begun behaviours and frame count, so each test
        // starts at frame 0 and every Awake runs again.
        Object.ClearScene();
        // Mana is static and survives the previous test, so it is reset here.
        PrefabController.CurrentMana = 100;
        var camera = new GameObject().AddComponent<Camera>();
        camera.pixelWidth = camera.pixelHeight = 10;
        manager = new GameObject().AddComponent<GameManager>();
        manager.ManaText = new GameObject().AddComponent<Text>();
        var light = new GameObject("LightRender");
        light.AddComponent<UILineRenderer>();
        line = light.AddComponent<LineRenderer>();
        // One starting point, as in the example host, so the lightning tests count added points
        // from 1.
        line.positionCount = 1;
        spawner = new GameObject().AddComponent<ShellSpawner>();
        spawner.transform.position = new Vector3(0, -4);
        spawner.Circle = new GameObject();
        // The two prefabs differ only in LightMinionsDamageCount, 0 for normal and 1 for special.
        spawner.ShellPrefab = ShellPrefab(0);
        spawner.SpecialShellPrefab = ShellPrefab(1);
    }

    static GameObject ShellPrefab(int lightning)
    {
        var shell = new GameObject();
        shell.AddComponent<Rigidbody2D>();
        shell.AddComponent<ShellSettings>().LightMinionsDamageCount = lightning;
        var controller = shell.AddComponent<ShellController>();
        controller.DistanceForDraging = 0.5f;
        controller.MaxY = 3;
        Object.Scene.Remove(shell);
        return shell;
    }

    /// <summary>
    /// pressed is set once but cleared by the first PlayFrame, so with several frames only the
    /// first one is a press.
    /// </summary>
    static void Finger(float x, float y, bool held = true, bool pressed = false, int frames = 1, bool fixedStep = true)
    {
        Input.mousePosition = new Vector3(x, y);
        Input.held = held;
        Input.pressed = pressed;
        for (int i = 0; i < frames; i++)
            Object.PlayFrame(fixedStep);
    }

    // Provides a shell, then presses in a frame with no fixed step and drags for 0.2 s towards world (4, 0).
    ShellController Drag()
    {
        Object.PlayFrame();
        var shell = spawner.CurrentShell;
        // Screen (5, 1) is world (0, -4), the shell's position, and screen (9, 5) is world (4, 0);
        // 10 frames at 0.02 s make the 0.2 s.
        Finger(5, 1, pressed: true, fixedStep: false);
        Finger(9, 5, frames: 10);
        return shell;
    }

    static Vector3 Velocity(ShellController shell) => shell.GetComponent<Rigidbody2D>().velocity;

    [Fact]
    public void GroundShowsTheLevelsSprite()
    {
        // Static and not reset by the constructor; the test expects both ground objects to show
        // sprite index 1.
        LevelSettings.Ground = 1;
        var ground = new GameObject().AddComponent<Ground>();
        ground.GroundSprites = new List<Sprite> { new Sprite(), new Sprite() };
        ground.GroundObjects = new List<GameObject> { new GameObject(), new GameObject() };
        ground.GroundObjects.ForEach(o => o.AddComponent<SpriteRenderer>());
        Object.PlayFrame();
        Assert.All(ground.GroundObjects, o => Assert.Same(ground.GroundSprites[1], o.GetComponent<SpriteRenderer>().sprite));
    }

    [Fact]
    public void EnemyPanelShowsTheEnemy()
    {
        var panel = new GameObject().AddComponent<NewEnemyPanelShowing>();
        panel.ImageEnemySprite = new GameObject().AddComponent<Image>();
        var t = System.Array.ConvertAll(new int[6], i => new GameObject().AddComponent<Text>());
        (panel.TextViewAboutEnemy, panel.TextViewEnemyHealth, panel.TextViewEnemyAttack, panel.TextViewEnemySpeed,
            panel.TextViewEnemyMoney, panel.TextViewEnemyArmor) = (t[0], t[1], t[2], t[3], t[4], t[5]);
        var enemyObject = new GameObject("Goblin");
        var sprite = enemyObject.AddComponent<SpriteRenderer>().sprite = new Sprite();
        var enemy = enemyObject.AddComponent<Enemy>();
        (enemy.Health, enemy.Damage, enemy.ConstantDownSpeed, enemy.Money, enemy.Armor) = (10, 2, -0.03f, 5, 1);
        panel.Show(enemy);
        Assert.Same(sprite, panel.ImageEnemySprite.sprite);
        Assert.Equal("Goblin Health:10 Damage:2 Speed:3 Money:5 Armor:1", string.Join(" ", System.Array.ConvertAll(t, x => x.text)));
    }

    /// <summary>
    /// Level 3 expects damage 4 and a poison duration of 3 × 2 = 6; level 0 expects damage 1 and 0.
    /// </summary>
    [Theory]
    [InlineData(3, 4, 6)]
    [InlineData(0, 1, 0)]
    public void UpgradeAddsOneSetOfIncrementsALevel(int level, float damage, float poisonDuration)
    {
        var settings = new GameObject().AddComponent<ShellSettings>();
        settings.UpgradePoisonAreaDuration = 2;
        settings.Upgrade(level);
        Assert.Equal(damage, settings.Damage);
        Assert.Equal(poisonDuration, settings.PoisonAreaDuration);
    }

    [Fact]
    public void SpawnerProvidesAnUpgradedActiveShell()
    {
        // Level 2 is expected to give damage 3. A special count of 1 selects the special prefab,
        // whose lightning count of 1 the clone keeps.
        spawner.ShellLevel = 2;
        spawner.CurrentSpecialShell = 1;
        Object.PlayFrame();
        var shell = spawner.CurrentShell;
        Assert.True(shell.CurrentShellActive);
        Assert.True(spawner.Circle.activeSelf);
        Assert.Equal(3, shell.GetComponent<ShellSettings>().Damage);
        Assert.Equal(1, shell.GetComponent<ShellSettings>().LightMinionsDamageCount);
        Assert.Equal(new Vector3(0, -4), shell.transform.position);
    }

    [Fact]
    public void ReleaseAfterADragFiresTheShell()
    {
        spawner.CurrentSpecialShell = 1;
        var shell = Drag();
        Assert.Equal(-1.17f, shell.transform.position.y, 2);
        Assert.Equal(-63.43f, shell.transform.eulerAngles.z, 2);
        // Release at the drag's end. The test expects 5 mana spent, the special count dropping
        // from 1 to 0, and no miss yet.
        Finger(9, 5, held: false);
        Assert.Equal(7.07f, Velocity(shell).x, 2);
        Assert.Equal("Mana:95", manager.ManaText.text);
        Assert.Equal(0, spawner.CurrentSpecialShell);
        Assert.True(manager.AchivmentNoMissSpells);
        Finger(5, 5, held: false);
        Assert.True(spawner.CurrentShell.CurrentShellActive);
        // Counting from the release frame, the shell is expected to remain after 124 frames and to
        // be gone after the 125th (2.5 s at 0.02 s a frame). That removal counts as a miss.
        Finger(5, 5, held: false, frames: 122);
        Assert.Contains(shell.gameObject, Object.Scene);
        Finger(5, 5, held: false);
        Assert.DoesNotContain(shell.gameObject, Object.Scene);
        Assert.False(manager.AchivmentNoMissSpells);
    }

    [Fact]
    public void TooShortADragDiscardsTheShell()
    {
        Object.PlayFrame();
        // The spawner is deactivated so that FindObjectsOfType skips it, its Update stops, and
        // CurrentShell can be seen as null afterwards.
        spawner.gameObject.SetActive(false);
        var shell = spawner.CurrentShell;
        Finger(5, 1, pressed: true);
        // Press and release at one spot, with no drag beyond DistanceForDraging, is expected to
        // remove the shell, hide the circle and spend no mana.
        Finger(5, 1, held: false);
        Assert.DoesNotContain(shell.gameObject, Object.Scene);
        Assert.Null(spawner.CurrentShell);
        Assert.False(spawner.Circle.activeSelf);
        Assert.Equal(100, PrefabController.CurrentMana);
    }

    [Fact]
    public void DraggingAboveMaxYFiresAtOnce()
    {
        var shell = Drag();
        // Screen (5, 9) is world (0, 4), above MaxY 3, so the shell is expected to be fired in
        // this frame, without a release.
        Finger(5, 9);
        Assert.Equal(7.07f, Velocity(shell).y, 2);
        Assert.Equal(95, PrefabController.CurrentMana);
    }

    [Fact]
    public void ForceDragingDragsAHeldFingerWithoutAPress()
    {
        // This first frame spawns the shell while the finger is held at world (0, 0) with no
        // press.
        Finger(5, 5);
        var shell = spawner.CurrentShell;
        // After ForceDraging, one frame is expected to move the shell 0.4 from -4 toward the
        // finger.
        shell.ForceDraging();
        Finger(5, 5);
        Assert.Equal(-3.6f, shell.transform.position.y, 3);
    }

    [Fact]
    public void ShootToPointAimsAtShootSpeed()
    {
        Object.PlayFrame();
        // From (0, -4) to (3, 0) the direction is (3, 4), of length 5, so the expected (6, 8)
        // means a speed of 10.
        spawner.CurrentShell.ShootToPoint(new Vector3(3, 0));
        Assert.Equal(new Vector3(6, 8), Velocity(spawner.CurrentShell));
    }

    [Fact]
    public void LightningShellHitsDrawAtAShellBlockAndMissElsewhere()
    {
        spawner.CurrentSpecialShell = 1;
        Object.PlayFrame();
        var block = new GameObject { tag = "ShellBlock" }.AddComponent<Collider2D>();
        // The hit is expected to add one point at the shell's position (0, -4), raising the count
        // from 1 to 2.
        spawner.CurrentShell.OnTriggerEnter2D(block);
        Assert.Equal(2, line.positionCount);
        Assert.Equal(new Vector3(0, -4), line.GetPosition(1));
        // The extra point is expected to stay for 39 frames after the hit and be cleared on the
        // 40th (0.8 s).
        Finger(5, 5, held: false, frames: 39);
        Assert.Equal(2, line.positionCount);
        Finger(5, 5, held: false);
        Assert.Equal(1, line.positionCount);
        Assert.True(manager.AchivmentNoMissSpells);
        // A ShellBlock hit left the no-miss flag set; a Wall hit is expected to clear it and to
        // add no point.
        spawner.CurrentShell.OnTriggerEnter2D(new GameObject { tag = "Wall" }.AddComponent<Collider2D>());
        Assert.False(manager.AchivmentNoMissSpells);
        Assert.Equal(1, line.positionCount);
    }

    [Theory]
    [InlineData(GameEvent.PauseGame)]
    [InlineData(GameEvent.LoseGame)]
    [InlineData(GameEvent.WinGame)]
    public void StopEventsStopInputUntilPlay(GameEvent stop)
    {
        // The shell must exist before the event, as the spawner only clones it during Update.
        Object.PlayFrame();
        GameEventController.Raise(stop);
        // Drag reuses the same shell, since the spawner already has one; while stopped it is
        // expected not to move.
        var shell = Drag();
        Assert.Equal(new Vector3(0, -4), shell.transform.position);
        GameEventController.Raise(GameEvent.PlayGame);
        // After PlayGame the same press and drag as in the ForceDraging test is expected to move
        // the shell to -3.6 again.
        Finger(5, 1, pressed: true);
        Finger(5, 5);
        Assert.Equal(-3.6f, shell.transform.position.y, 3);
    }
}
