/*
 * Spins a collectible each frame, and on each refresh shows it with a one-in-three chance or hides
 * its renderers and collider. collected() shows a UI message and tweens a grow-and-fade, while
 * refresh() and forceAvailable() at once restore opacity and a scale of 2. Components are cached
 * in Awake, before refresh() in Start uses them.
 */
using DG.Tweening;
using UnityEngine;

public class PickUp : MonoBehaviour {
    public Vector3 rotSpeed;
    public bool spin = true;

    // Reference fields
    public Renderer[] rend;

    UiManager uiManager;
    Material mat;
    BoxCollider coll;

    Vector3 resetScale;

    // MAIN METHODS
    void Awake() {
        findComponents();
    }

    void Start() {
        setComponents();
        refresh();
    }

    void setComponents() {
        resetScale = transform.localScale;
    }

    void findComponents() {
        // Replaces any renderers set in the inspector with every MeshRenderer on this object and
        // its children.
        rend = gameObject.GetComponentsInChildren<MeshRenderer>();

        uiManager = GameObject.Find("UiManager").GetComponent<UiManager>();

        mat = gameObject.GetComponent<Renderer>().material;

        coll = gameObject.GetComponent<BoxCollider>();
    }

    void Update() {
        updatePickUp();
    }

    void updatePickUp() {

        if(spin){
            // rotSpeed is applied once per frame in degrees, so no deltaTime scaling.
            transform.Rotate(rotSpeed);
        }
    }

    // PUBLIC METHODS
    public void collected() {

        uiManager.showRates("collect_bone", false);

        // Grows to a uniform scale of 4 while fading to transparent over half a second, and does
        // not hide or disable the collider.
        transform.DOScale(4, 0.5f);
        mat.DOFade(0, 0.5f);
    }

    void hide() {

        for (int i=0; i<rend.Length; i++) {

            rend[i].enabled = false;
        }

        // Disabling the collider as well keeps a hidden pickup from being collected.
        coll.enabled = false;
    }

    void show() {


        for (int i=0; i<rend.Length; i++) {

            rend[i].enabled = true;
        }


        coll.enabled = true;
    }

    public bool refresh() {

        bool showing;

        // The integer overload returns 0, 1 or 2, so the pickup shows one time in three.
        float randomVisibility = Random.Range(0,3);

        if(randomVisibility == 0) {
            show();
            showing = true;
        } else {
            hide();
            showing = false;
        }

        Debug.Log("RESET SIZE");
        // Zero-duration tweens snap opacity and scale back at once, undoing collected().
        mat.DOFade(1f,0.0f);
        transform.DOScale(2f,0.0f);
        return showing;
    }

    public void forceAvailable() {
        show();
        mat.DOFade(1f,0.0f);
        transform.DOScale(2f,0.0f);

    }
}
