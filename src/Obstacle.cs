/*
 * Holds collision settings for an object in public fields, with no behaviour of its own.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {

    // public fields
    public bool jumpable;
    public bool snapOnCollide;
    public string soundOnCollider;
    public bool isWater = false;


    // MAIN METHODS

    void Start() {

    }

    void Update() {

    }
}
