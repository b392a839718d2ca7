/*
 * Scrolls paired top and bottom terrain planes toward the camera and recycles the front pair to
 * the back, textures them for the current environment, and offers static helpers for three lanes
 * at x -3, 0 and 3.
 */
using UnityEngine;

public class CustomTerrain : MonoBehaviour {
	public GameObject[] _topPlanes;
	public GameObject[] _bottomPlanes;
	
	public const int LANE_01 = 1;
	public const int LANE_02 = 2;
	public const int LANE_03 = 3;
	public const float OFFROAD_BEGIN_X = 5f;
	
	public Texture[] _terrainTextures;
	
	public Material _simpleRoadMaterial;
	
	public void customUpdate(float deltaTime, float motorcycleSpeed) {
		foreach (GameObject topPlane in _topPlanes) {
			topPlane.transform.Translate(0, 0, -motorcycleSpeed * deltaTime);
		}
		
		foreach (GameObject bottomPlane in _bottomPlanes) {
			bottomPlane.transform.Translate(0, 0, -motorcycleSpeed * deltaTime);
		}
		
		// When the second top plane reaches the motorcycle's start z, the front pair moves to the
		// array ends and jumps 30 units per plane ahead; e.g. with 4 planes it moves 120. Both
		// arrays need equal length and at least two entries.
		if (_topPlanes[1].transform.position.z <= Motorcycle.INITIAL_POSITION.z) {
			GameObject firstTopPlane = _topPlanes[0];
			GameObject firstBottomPlane = _bottomPlanes[0];
			
			for (int i = 0; i < _topPlanes.Length - 1; i++) {
				_topPlanes[i] = _topPlanes[i + 1];
				_bottomPlanes[i] = _bottomPlanes[i + 1];
			}
			
			_topPlanes[_topPlanes.Length - 1] = firstTopPlane;
			_bottomPlanes[_bottomPlanes.Length - 1] = firstBottomPlane;
			
			firstTopPlane.transform.Translate(0, 0, 30 * _topPlanes.Length);
			firstBottomPlane.transform.Translate(0, 0, 30 * _bottomPlanes.Length);
		}
	}
	
	public void setEnvironment() {
		
		foreach (GameObject topPlane in _topPlanes) {
			// The texture index is the environment type, so _terrainTextures needs one entry per
			// type.
			topPlane.GetComponent<Renderer>().material.mainTexture = _terrainTextures[CustomEnvironment._type];
		}
		
		foreach (GameObject bottomPlane in _bottomPlanes) {
			bottomPlane.GetComponent<Renderer>().material.mainTexture = _terrainTextures[CustomEnvironment._type];
		}
	}
	
	/// <summary>
	/// Picks one of the two other lanes with equal odds; an unknown lane yields lane 1.
	/// </summary>
	public static int getOtherLane(int lane) {
		switch (lane) {
		case LANE_01:
			return (Random.value < 0.5f ? LANE_03 : LANE_02);
		case LANE_02:
			return (Random.value < 0.5f ? LANE_03 : LANE_01);
		case LANE_03:
			return (Random.value < 0.5f ? LANE_02 : LANE_01);
		default:
			return LANE_01;
		}
	}
	
	/// <summary>
	/// Returns an adjacent lane; only the middle lane has two neighbours and picks one at random.
	/// </summary>
	public static int getOtherNearestLane (int lane) {
		switch (lane) {
		case LANE_01:
			return LANE_02;
		case LANE_02:
			return (Random.value < 0.5f ? LANE_03 : LANE_01);
		case LANE_03:
			return LANE_02;
		default:
			return LANE_01;
		} 
	}
	
	public static float getXPositionByLane(int lane) {
		switch (lane) {
		case LANE_01:
			return -3f;
		case LANE_02:
			return 0f;
		case LANE_03:
			return 3f;
		default:
			return 1f;
		}
	}
	
	public static int getRandomLane() {
		// Random.value * 10 is reduced mod 3 and rounded up; e.g. 0.45 gives 4.5 % 3 = 1.5,
		// ceiling 2.
		return Mathf.CeilToInt(Random.value * 10 % 3);
	}
	
	public static int getLaneByXPosition(float xPosition) {
		// Rounds to the nearest integer before matching, so x 2.6 maps to lane 3; anything else
		// falls back to lane 1.
		switch (Mathf.RoundToInt(xPosition)) {
		case -3:
			return LANE_01;
		case 0:
			return LANE_02;
		case 3:
			return LANE_03;
		default:
			return LANE_01;
		}
	}
}
