/*
 * Places a palm beside the road with a random sideways spread and slides it toward the player each
 * frame. The lane setter picks a negative x for LEFT_LANE and a positive x for RIGHT_LANE. It
 * reads CustomEnvironment._type at that moment, so the environment has to be set before the lane
 * is assigned. The palm reports no speed and a fixed mass of 1250 to CollidingObject users.
 */
using UnityEngine;

public class Palm : MonoBehaviour, CollidingObject
{
	public const int LEFT_LANE = 1;
	public const int RIGHT_LANE = 3;
	
	public const float CREATION_CHANCE = 0.8f;
	public const float APPEAR_INTERVAL = 5.5f;
	public const float CREATION_DISTANCE = 60f;
	public const float DESTROYING_DISTANCE = 5f;
	
	public const float X_OFFSET = 8.5f;
	public const float RANDOM_X_OFFSET_MULTIPLIER = 5f;
	
	public Collider[] _colliders;
	public GameObject _container;
	public Transform _gizmo;
	
	private int _lane;
	
	public int lane
	{
		get
		{
			return _lane;
		}
		
		set
		{
			_lane = value;
			// The desert widens the random spread by 1.5×. A right palm normally lands at x 8.5 to
			// 13.5; in the desert it lands at 8.5 to 16.
			if(CustomEnvironment._type != CustomEnvironment.ENV_TYPE_DESERT)
			{
				// A lane other than LEFT_LANE or RIGHT_LANE leaves the position unchanged.
				if(_lane == LEFT_LANE)
				{
					// Random.value lies in 0 to 1, so a left palm lands between x -8.5 and -13.5.
					_container.transform.position = new Vector3(-X_OFFSET-Random.value*RANDOM_X_OFFSET_MULTIPLIER, _container.transform.position.y, _container.transform.position.z);
				}
				else if(_lane == RIGHT_LANE)
				{
					_container.transform.position = new Vector3(X_OFFSET+Random.value*RANDOM_X_OFFSET_MULTIPLIER, _container.transform.position.y, _container.transform.position.z);
				}
			}
			else
			{
				if(_lane == LEFT_LANE)
				{
					_container.transform.position = new Vector3(-X_OFFSET-Random.value*RANDOM_X_OFFSET_MULTIPLIER*1.5f, _container.transform.position.y, _container.transform.position.z);
				}
				else if(_lane == RIGHT_LANE)
				{
					_container.transform.position = new Vector3(X_OFFSET+Random.value*RANDOM_X_OFFSET_MULTIPLIER*1.5f, _container.transform.position.y, _container.transform.position.z);
				}
			}
		}
	}
	
	void Start()
	{
		
	}
	
	public void customUpdate(float deltaTime, float motorcycleSpeed)
	{
		// Moves back along the gizmo's local z by speed times deltaTime, the same motion as the
		// other roadside objects.
		_container.transform.Translate(0, 0, -motorcycleSpeed * deltaTime, _gizmo);
	}
	
	
	public float speed
	{
		get
		{
			return 0f;
		}
	}
	
	public float mass
	{
		get
		{
			// The mass is fixed here rather than set per prefab, so every palm weighs the same.
			return 1250f;
		}
	}
	
	
	public GameObject container
	{
		get
		{
			return _container;
		}
	}
	
	public Collider[] colliders
	{
		get
		{
			return _colliders;
		}
	}
}
