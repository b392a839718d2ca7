using UnityEngine;
using System.Collections.Generic;

public class Enemy : MonoBehaviour, CollidingObject
{
	//COP SETTINGS
	private const float COP_MIN_SPEED = 0.8f;
	private const float COP_MAX_SPEED = 1.8f;
	
	//AVOIDING SETTINGS
	private const float AVOIDING_DISTANCE = 15f;
	
	public Collider[] _colliders;
	public GameObject _container;
	public Transform _gizmo;
	public float _mass;
	public float _speed;
	public bool _isCop;
	
	private int _lane;
	private float _currentSpeed;
	
	public int lane
	{
		get
		{
			return _lane;
		}
		
		set
		{
			_lane = value;
			_container.transform.position = new Vector3(CustomTerrain.getXPositionByLane(value), _container.transform.position.y, _container.transform.position.z);
		}
	}
	
	/// <summary>
	/// A cop gets a new random speed on every spawn; at the top of the range it is faster than
	/// most bikes and pulls away ahead.
	/// </summary>
	public void resetCopValues()
	{
		_speed = Random.Range(COP_MIN_SPEED, COP_MAX_SPEED);
	}
	
	public void customUpdate(float deltaTime, float motorcycleSpeed, List<Enemy> enemies, List<OtherEnvironmentObject> otherEnvironmentObjects)
	{
		_currentSpeed = _speed;
		
		// A slower car or a pit just ahead in this lane makes the car move to the nearest lane
		// that is free beside it. With no free lane it keeps behind the slower car for this frame.
		Enemy enemyAhead = getSlowerEnemyAhead(enemies);
		if(enemyAhead != null || pitAhead(otherEnvironmentObjects))
		{
			int newLane = CustomTerrain.getOtherNearestLane(_lane);
			// From the middle lane the other side is tried too.
			if(!laneIsFree(newLane, enemies, otherEnvironmentObjects) && _lane == CustomTerrain.LANE_02)
			{
				newLane = (newLane == CustomTerrain.LANE_01 ? CustomTerrain.LANE_03 : CustomTerrain.LANE_01);
			}
			
			if(laneIsFree(newLane, enemies, otherEnvironmentObjects))
			{
				lane = newLane;
			}
			else if(enemyAhead != null)
			{
				_currentSpeed = enemyAhead.speed;
			}
		}
		
		// Moves along the gizmo's local z by the difference of speeds: slower traffic comes
		// toward the rider, a faster cop pulls ahead.
		_container.transform.Translate(0, 0, (_currentSpeed - motorcycleSpeed) * deltaTime, _gizmo);
	}
	
	private Enemy getSlowerEnemyAhead(List<Enemy> enemies)
	{
		foreach(Enemy enemy in enemies) if(enemy != this && enemy.gameObject.active && enemy.lane == _lane && enemy.speed < _currentSpeed)
		{
			float distance = enemy._container.transform.position.z - _container.transform.position.z;
			if(distance > 0 && distance < AVOIDING_DISTANCE)
			{
				return enemy;
			}
		}
		return null;
	}
	
	private bool pitAhead(List<OtherEnvironmentObject> otherEnvironmentObjects)
	{
		foreach(OtherEnvironmentObject oeo in otherEnvironmentObjects) if(oeo._isPit && oeo.gameObject.active && oeo.lane == _lane)
		{
			float distance = oeo._container.transform.position.z - _container.transform.position.z;
			if(distance > 0 && distance < AVOIDING_DISTANCE)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// A lane is free when no other active car and no active pit in it is within the avoiding
	/// distance, ahead or behind.
	/// </summary>
	private bool laneIsFree(int newLane, List<Enemy> enemies, List<OtherEnvironmentObject> otherEnvironmentObjects)
	{
		foreach(Enemy enemy in enemies) if(enemy != this && enemy.gameObject.active && enemy.lane == newLane)
		{
			if(Mathf.Abs(enemy._container.transform.position.z - _container.transform.position.z) < AVOIDING_DISTANCE)
			{
				return false;
			}
		}
		foreach(OtherEnvironmentObject oeo in otherEnvironmentObjects) if(oeo._isPit && oeo.gameObject.active && oeo.lane == newLane)
		{
			if(Mathf.Abs(oeo._container.transform.position.z - _container.transform.position.z) < AVOIDING_DISTANCE)
			{
				return false;
			}
		}
		return true;
	}
	
	
	/// <summary>
	/// The speed the car moves at this frame, in the bike's units per frame.
	/// </summary>
	public float speed
	{
		get
		{
			return _currentSpeed;
		}
	}
	
	public float mass
	{
		get
		{
			return _mass;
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
