/*
 * Enables the assigned Image a quarter second after Start, so it stays hidden until then.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class delayStart : MonoBehaviour {

public Image image;
	
void Start ()
{
	StartCoroutine(setTrigger());
}

IEnumerator setTrigger()
{
	yield return new WaitForSeconds(0.25f);
	image.enabled = true;
}
	
void Update ()
{
	
}
}
