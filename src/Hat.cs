/*
 * Switches which child hat object under this transform is active, and scales the ear objects in
 * earStack between zero and full size. showHat first deactivates every child, then activates the
 * one with the given name.
 */
using UnityEngine;

public class Hat : MonoBehaviour {

    public GameObject[] earStack;

    // Use this for initialization
    void Start () {
        addHat("trump");
	}

    // Update is called once per frame
    void Update () {
    }

    private void hideEars()
    {
        // Scale zero collapses each ear while it stays active.
        for (int k = 0; k < earStack.Length; k++)
        {
            GameObject ear = earStack[k];
            Vector3 scale = new Vector3(0, 0, 0);
            ear.transform.localScale = scale;
        }
    }

    private void showEars()
    {
        for (int k = 0; k < earStack.Length; k++)
        {
            GameObject ear = earStack[k];
            Vector3 scale = new Vector3(1, 1, 1);
            ear.transform.localScale = scale;
        }
    }

    public void addHat(string hatName)
    {
    }

    // Every child of hat is a hat prefab.
    public void hideAllHats()
    {
        for (int k = 0; k < this.transform.childCount; k++)
        {
            Transform hatTransform = this.transform.GetChild(k);
            hatTransform.gameObject.SetActive(false);
        }
    }

    public void showHat(string hatName)
    {
        // Hiding first leaves at most one hat active.
        hideAllHats();
        // FindChild matches a direct child by its name.
        Transform tf = this.transform.FindChild(hatName);
        GameObject hat = tf.gameObject;
        hat.SetActive(true);
    }
}
