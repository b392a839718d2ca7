/*
 * Read-only contract exposing speed, mass, a containing GameObject, colliders.
 */
using UnityEngine;

public interface CollidingObject
{
	float speed{get;}	
	float mass{get;}
	GameObject container {get;}
	Collider[] colliders {get;}
}
