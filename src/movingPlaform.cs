/*
 * Moves this object 0.25 units a frame along its local x, and jumps back to world x -120 once past
 * 190.
 */
using UnityEngine;

public class movingPlaform : MonoBehaviour 
{

public float moveSpeed = 0.01f;
void Start ()
{
	// Overrides any speed set in the Inspector.
	moveSpeed = 0.25f;
}
	
void Update ()
{
	updateMove();
}

void updateMove()
{
	Vector3 translate = new Vector3(moveSpeed,0f,0f);
	transform.Translate(translate);

	if(transform.position.x>190f)
	{
		Vector3 resetPos = new Vector3(-120f,transform.position.y,transform.position.z);
		transform.position = resetPos;
	}
}
}
