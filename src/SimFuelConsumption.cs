using UnityEngine;

/// <summary>
/// Fuel state that the instruments read: internal fuel, flow rate in kg per hour and fuel
/// density. The flight model writes it.
/// </summary>
public class SimFuelConsumption : MonoBehaviour
{
	public float currentIntFuel;
	public float flowRate_kg_per_hour;
	public float fuelDensity;
}
