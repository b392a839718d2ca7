/*
 * Runs one roadside obstacle: a bridge, a house, a broken car or a pit, chosen by the flag fields
 * set on the prefab. Setting lane moves the container sideways to a fixed x offset for that kind.
 * customUpdate then slides it back along z against the motorcycle's speed. The public constants
 * and index ranges hold spawn chances, spacing and distances that this class does not read itself.
 * Mass and colliders are exposed through CollidingObject.
 */
using UnityEngine;

public class OtherEnvironmentObject : MonoBehaviour, CollidingObject
{
	public const int LEFT_LANE = 1;
	public const int RIGHT_LANE = 3;
	
	//CREATION SETTINGS
	public const float BRIDGE_CREATION_CHANCE = 0.1f;
	public const float HOUSE_CREATION_CHANCE_ENV_1 = 0.6f;
	public const float HOUSE_CREATION_CHANCE_ENV_2 = 0.2f;
	public const float BROKEN_CAR_CREATION_CHANCE = 0.5f;
	public const float PIT_CREATION_CHANCE = 0.4f;
	
	public const float BRIDGE_APPEAR_INTERVAL = 100f;
	public const float HOUSE_APPEAR_INTERVAL = 50f;
	public const float BROKEN_CAR_APPEAR_INTERVAL = 75f;
	public const float PIT_APPEAR_INTERVAL = 200f;
	
	private const float HOUSE_01_X_OFFSET_L = 10f;
	private const float HOUSE_02_X_OFFSET_L = 11f;
	private const float HOUSE_03_X_OFFSET_L = 10f;
	
	private const float HOUSE_01_X_OFFSET_R = 13f;
	private const float HOUSE_02_X_OFFSET_R = 14f;
	private const float HOUSE_03_X_OFFSET_R = 13f;
	
	private const float PIT_OFFSET = 4.4f;
	
	private const float BROKEN_CAR_OFFSET = 6f;
	
	
	public const float PIT_CREATION_DISTANCE = 200f;
	public const float CREATION_DISTANCE = 70f;
	public const float DESTROYING_DISTANCE = -10f;
	
	public static Vector2 BRIDGE_INDEXES = new Vector2(0,0);
	public static Vector2 HOUSE_INDEXES = new Vector2(1,6);
	public static Vector2 PIT_INDEXES = new Vector2(7,8);
	public static Vector2 BROKEN_CAR_INDEXES = new Vector2(9,10);
	
	public Collider[] _colliders;
	public GameObject _container;
	public Transform _gizmo;
	public int _internalHouseType;
	public float _mass;
	
	private int _lane;
	public bool _isBridge;
	public bool _isHouse;
	public bool _isBrokenCar;
	public bool _isPit;
	
	
	/// <summary>
	/// Placement depends only on the flags. An object with none of the three placement flags set,
	/// such as a bridge, only stores the lane number.
	/// </summary>
	public int lane
	{
		get
		{
			return _lane;
		}
		
		set
		{
			_lane = value;
			// Houses are tested first, so an object with several flags set is placed as a house.
			if(_isHouse)
			{
				if(_lane == LEFT_LANE)
				{
					// A _internalHouseType outside 1 to 3, or a lane other than LEFT_LANE or
					// RIGHT_LANE, leaves x unchanged.
					switch(_internalHouseType)
					{
						case 1:
							// The left side uses negative x. A type 2 house goes to x -11 on the
							// left and +14 on the right.
							_container.transform.position = new Vector3(-HOUSE_01_X_OFFSET_L, _container.transform.position.y, _container.transform.position.z);
							break;
					
						case 2:
							_container.transform.position = new Vector3(-HOUSE_02_X_OFFSET_L, _container.transform.position.y, _container.transform.position.z);
							break;
							
						case 3:
							_container.transform.position = new Vector3(-HOUSE_03_X_OFFSET_L, _container.transform.position.y, _container.transform.position.z);
							break;
					}
				}
				else if(_lane == RIGHT_LANE)
				{
					switch(_internalHouseType)
					{
						case 1:
							_container.transform.position = new Vector3(HOUSE_01_X_OFFSET_R, _container.transform.position.y, _container.transform.position.z);
							break;
						
						case 2:
							_container.transform.position = new Vector3(HOUSE_02_X_OFFSET_R, _container.transform.position.y, _container.transform.position.z);
							break;
							
						case 3:
							_container.transform.position = new Vector3(HOUSE_03_X_OFFSET_R, _container.transform.position.y, _container.transform.position.z);
							break;
					}
				}
			}
			else if(_isBrokenCar)
			{
				// Any lane other than LEFT_LANE, the middle one included, puts the car on the
				// right at x +6.
				if(lane == LEFT_LANE)
				{
					_container.transform.position = new Vector3(-BROKEN_CAR_OFFSET, _container.transform.position.y, _container.transform.position.z);
				}
				else
				{
					_container.transform.position = new Vector3(BROKEN_CAR_OFFSET, _container.transform.position.y, _container.transform.position.z);
				}
			}
			else if(_isPit)
			{
				if(lane == LEFT_LANE)
				{
					_container.transform.position = new Vector3(-PIT_OFFSET, _container.transform.position.y, _container.transform.position.z);
					// The rotation is set on both sides because objects may be reused. The left
					// pit is reset to no turn, and the right one is turned 180 degrees about y to
					// mirror it.
					_container.transform.rotation = Quaternion.Euler(0f,0f,0f);
				}
				else
				{
					_container.transform.position = new Vector3(PIT_OFFSET, _container.transform.position.y, _container.transform.position.z);
					_container.transform.rotation = Quaternion.Euler(0f,180f,0f);
				}
			}
		}
	}
	
	void Start()
	{
		
	}
	
	public void customUpdate(float deltaTime, float motorcycleSpeed)
	{
		// The move is along the gizmo's local z axis, so the gizmo's rotation sets the world
		// direction. At speed 20 and a 0.05 s step, the container moves 1 unit back.
		_container.transform.Translate(0, 0, -motorcycleSpeed * deltaTime, _gizmo);
	}
	
	
	
	
	/// <summary>
	/// Obstacles report no speed of their own. Only mass, taken from _mass on each prefab, differs
	/// between them.
	/// </summary>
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
