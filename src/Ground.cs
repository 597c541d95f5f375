/*
 * Applies one level-chosen sprite to every listed ground object when the scene starts.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.WizzardSwipeEngine;

public class Ground : MonoBehaviour {


    private int _currentGround;

    public List<Sprite> GroundSprites;

    public List<GameObject> GroundObjects;

    public void Start()
    {
        preinit();
    }

    private void preinit()
    {
        _currentGround = LevelSettings.Ground;
        foreach (var groundObject in GroundObjects)
        {
            // LevelSettings.Ground must be a valid index into GroundSprites, and every object
            // needs a SpriteRenderer.
            groundObject.GetComponent<SpriteRenderer>().sprite = GroundSprites[_currentGround];
        }
    }
}
