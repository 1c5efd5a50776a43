/*
 * Slides the object along its local x axis each frame once start() has been called, and moves its
 * world x back to origin when it passes endPos; stop() halts it. The sign of speed picks which
 * side of endPos triggers the reset, and its magnitude sets the step.
 */
using MadCommons;
using UnityEngine;

public class MovingObstacle : MonoBehaviour {
    /// <summary>
    /// Starts false, so nothing moves until start() is called.
    /// </summary>
    bool moving = false;
    // MOVE THINGS
    public float origin = -250f;
    public float endPos = 280f;
    public float speed = -20f;

    // MAIN METHODS
    void Awake() {
        findComponents();
    }

    void Start() {
        setComponents();
    }

    void findComponents() {
    }

    void setComponents() {
    }


    void applyMeshBakers() {

        // Includes bakers on this object as well as on its children.
        MB3_MeshBaker[] bakers = GetComponentsInChildren<MB3_MeshBaker>();

        foreach(MB3_MeshBaker baker in bakers){

            baker.BuildSceneMeshObject();
        }
    }

    void Update() {
        updateMove();
    }

    void updateMove() {

        if(moving) {

            // With speed -20 and a 0.05 s frame this gives (-1,0,0), and the negative branch below
            // flips it to (1,0,0).
            Vector3 toTranslate = new Vector3(speed,0,0)*Time.deltaTime;

            // Both branches move along local +x by the absolute speed, and a speed of zero moves
            // nothing.
            if (speed>0) {
                transform.Translate(toTranslate);
            } else if (speed<0) {
                transform.Translate(toTranslate*-1);
            }

            float x = transform.position.x;

            bool reset = false;

            // Positive speed resets once x exceeds endPos, negative speed once x drops below it,
            // and zero never resets.
            if (speed>0) {

                if (x>endPos) {

                    reset = true;
                }
            } else if (speed<0) {

                if (x<endPos) {

                    reset = true;
                }
            }

            if(reset) {

                // Only x is replaced, so y and z are kept.
                Vector3 pos = transform.position;
                pos.x = origin;

                transform.position = pos;
            }


        }
    }


    // PUBLIC METHODS
    public void stop(){
        moving = false;
    }

    public void start(){
        moving = true;
    }


}
