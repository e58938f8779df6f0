using UnityEngine;

/// <summary>
/// Turbine engine state that the instruments read. The flight model writes it.
/// </summary>
public class SimTurbineEngine : MonoBehaviour
{
	public float engineRPM;
}
