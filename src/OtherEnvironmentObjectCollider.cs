/*
 * Links a collider's object to its OtherEnvironmentObject for collision handling.
 */
using UnityEngine;

public class OtherEnvironmentObjectCollider : MonoBehaviour {
	public OtherEnvironmentObject _otherEnvironmentObject;
}
