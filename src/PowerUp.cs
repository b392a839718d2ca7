/*
 * Controls a coin or a health pack on the road. Setting lane puts it at that lane's x through
 * CustomTerrain. customUpdate spins it, writes the current fade color to its material and slides
 * it back, timed by the shared GameLogic._deltaTime. Each call to a fade method changes alpha by
 * 0.3 per second of frame time, so a caller must keep calling it every frame to finish a fade.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour, CollidingObject
{
	//MOVEMENT SETTINGS
	private const float ROTATION_STEP = 2f;
	
	
	//CREATION SETTINGS
	public const float COIN_ARRAY_CREATION_CHANCE = 0.5f;
	public const float COIN_ARRAY_APPEAR_INTERVAL = 20f;
	public const float COIN_APPEAR_INTERVAL = 2f;
	public const float COIN_CREATION_DISTANCE = 55f;
	public const float COIN_DESTROYING_DISTANCE = 5f;
	public const int COIN_MAX_IN_A_ROW = 5;
	public const int COIN_POINTS = 10;
	
	public const float HEALTH_PACK_CREATION_CHANCE = 0.25f;
	public const float HEALTH_PACK_CREATION_DISTANCE = 55f;
	public const float HEALTH_PACK_DESTROYING_DISTANCE = 5f;
	public const float HEALTH_PACK_POINTS = 20f;
	
	
	public Transform _gizmo;
	
	public GameObject _container;
	public MeshFilter _powerUpBody;
	private Mesh _powerUpMesh;
	
	public Collider[] _colliders;
	
	public bool _isCoin;
	public bool _isHealthPack;
	
	private int _lane;
	
	private Color _alphaColor;
	
	
	private Color[] _verticesColors;
	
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
	
	void Start()
	{
		// The power-up starts fully opaque. The grey 0.5 channels are what customUpdate writes
		// into the material each frame.
		_alphaColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	}
	
	public void startHidingWithAlpha()
	{
		// The check comes before the step, so alpha can dip just below 0. For example, 0.01 minus
		// 0.3 × 0.1 gives -0.02.
		if(_alphaColor.a > 0f)
		{
			_alphaColor.a -= 0.3f*GameLogic._deltaTime;
		}
	}
	
	public void startShowingWithAlpha()
	{
		if(_alphaColor.a < 1f)
		{
			// Likewise, alpha can end slightly above 1 on the last step.
			_alphaColor.a += 0.3f*GameLogic._deltaTime;
		}
	}
	
	public void showWithAlpha()
	{
		_alphaColor.a = 1f;
	}
	
	public void customUpdate(float motorcycleSpeed)
	{
		if(_isCoin)
		{
			// Coins turn at 4 degrees per second and health packs at 2, both scaled by frame time.
			_container.transform.Rotate(0f,ROTATION_STEP*2f*GameLogic._deltaTime,0f);
		}
		else if(_isHealthPack)
		{
			_container.transform.Rotate(0f,ROTATION_STEP*GameLogic._deltaTime,0f);
		}
		// Reading material gives this renderer its own copy of the material, so the color change
		// touches only this power-up.
		_powerUpBody.GetComponent<Renderer>().material.color = _alphaColor;
		_container.transform.Translate(0, 0, -motorcycleSpeed * GameLogic._deltaTime, _gizmo);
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
			return 0f;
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
