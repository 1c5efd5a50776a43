using UnityEngine;

/// <summary>
/// A dog on the home screen; it carries a Hat below it. Owned dogs show in their colours, locked
/// ones as a black silhouette.
/// </summary>
public class HomeCharacter : MonoBehaviour
{
	public int charId;

	Renderer[] renderers;

	void Awake ()
	{
		findComponents ();
	}

	void findComponents ()
	{
		renderers = GetComponentsInChildren<Renderer> (true);
	}

	public void setAvailable ()
	{
		bool owned = PlayerData._instance.getCharacterLevel (charId) >= 0;
		Color colour = owned ? Color.white : Color.black;
		for (int i = 0; i < renderers.Length; i++) {
			renderers [i].material.color = colour;
		}
	}
}
