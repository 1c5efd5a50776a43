/*
 * Copies the sprite renderer's sorting layer and order onto the particle system's renderer at
 * start, so the particles draw at the sprite's sorting position.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
[RequireComponent(typeof(SpriteRenderer))]

public class SetParticleLayerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	
			
		ParticleSystem par = GetComponent<ParticleSystem>();
		SpriteRenderer  spr = GetComponent<SpriteRenderer>();


		par.GetComponent<Renderer>().sortingLayerID = spr.sortingLayerID;
		par.GetComponent<Renderer>().sortingOrder   = spr.sortingOrder;

	}

}
