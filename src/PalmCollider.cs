/*
 * Links a collider's object to its Palm for collision handling.
 */
using UnityEngine;

public class PalmCollider : MonoBehaviour {
	public Palm _palm;
}
