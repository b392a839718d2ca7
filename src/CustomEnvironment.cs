using UnityEngine;

public class CustomEnvironment : MonoBehaviour {
	public const int TOTAL_TYPES = 3;
	public const int ENV_TYPE_FIELD = 0;
	public const int ENV_TYPE_DESERT = 1;
	public const int ENV_TYPE_SNOW = 2;
	
	public static int _type = ENV_TYPE_FIELD;
	
	/// <summary>
	/// The motorcycle availability and efficiency coefficients. Availability = any efficiency of at least 1. Coefficient exceeding 1 = increased efficiency, any coefficient lower than 1 = decreased efficiency. 
	/// </summary>
	private static float[,] _motorcycleEfficiencyCoefficients = new float[,] { 
		{ 1f, 1f, 1f, 1f, 0.8f, 0.8f, 0.8f, 0.6f, 0.6f},
		{ 0.8f, 0.8f, 0.8f, 0.8f, 1f, 1f, 1f, 0.6f, 0.6f },
		{ 0.6f, 0.6f, 0.6f, 0.6f, 0.8f, 0.8f, 0.8f, 1f, 1f }
	};
	
	/// <summary>
	/// Gets the moto efficiency coefficient. Availability = any efficiency of at least 1. Coefficient exceeding 1 = increased efficiency, any coefficient lower than 1 = decreased efficiency. 
	/// </summary>
	/// <returns>The moto efficiency coefficient.</returns>
	/// <param name="motoIndex">Moto index.</param>
	public static float getMotoCoefficient(int motoIndex) {
		// Reads the row for the current environment, so results change when _type changes; a bike
		// index outside 0 to 8 throws.
		return _motorcycleEfficiencyCoefficients[CustomEnvironment._type, motoIndex];
	}
	
	public static bool getMotoAvailableInEnvironment(int motoIndex) {
		if (getMotoCoefficient(motoIndex) < 1) {
			return false;
		}
		return true;
	}
}
