/*
 * Links a collider's object to the Enemy it belongs to.
 */
using UnityEngine;

public class EnemyCollider : MonoBehaviour {
	public Enemy _enemy;
}
