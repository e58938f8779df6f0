/*
 * Drives an RPM needle from the turbine engine's engineRPM twenty times a second. The RPM, scaled
 * by RPM_multiply, is mapped through speedTable by linear interpolation. The result is added to
 * one axis of the needle's starting local angles. An optional second transform then copies the
 * needle's world rotation.
 */
using UnityEngine;

public class EngineRPM : MonoBehaviour
{
	public bool debug;
	public SimTurbineEngine engine;
	public GameObject objIndicator;
	public Transform objIndicator1;
	public bool isReverse;

	Transform t;
	public float speed;
	public float RPM_multiply = 1f;
	public float[] speedTable;
	Vector3 orgAngles;
	float angle;

	float updatePeriod = 0.05f;
	public float UnitPerDash = 100f;
	public string RotateAxis = "Z";

	void Start ()
	{
		t = objIndicator.transform;
		orgAngles = t.transform.localEulerAngles;
		InvokeRepeating("SlowUpdate", 0f, updatePeriod);
	}

	void SlowUpdate ()
	{
		// With debug set, speed keeps its inspector value.
		if (!debug) { speed = engine.engineRPM; }
		angle = getSpeedFromTable (RPM_multiply * speed, speedTable);
		if (isReverse) { angle = -angle; }			

		switch (RotateAxis) {
		case "X":
			t.localEulerAngles = new Vector3 (orgAngles.x + angle, orgAngles.y, orgAngles.z);
			break;
		case "Y":
			t.localEulerAngles = new Vector3 (orgAngles.x, orgAngles.y + angle, orgAngles.z);
			break;
		case "Z":
			t.localEulerAngles = new Vector3 (orgAngles.x, orgAngles.y, orgAngles.z + angle);
			break;
		}
				// Copying the world rotation makes the second needle match exactly, whatever its
				// own parent is.
				if(objIndicator1){ 
                objIndicator1.rotation = t.rotation;
				}
	}

	/// <summary>
	/// Example: 5200 RPM with multiplier 1 and UnitPerDash 100 gives relative 52, entries 51 and
	/// 52, and exactly entry 52. A value of 5250 lands halfway between entries 52 and 53.
	/// </summary>
	float getSpeedFromTable (float speed, float[] data)
	{
		float relative = speed / UnitPerDash;
		float index_1 = Mathf.CeilToInt (relative) - 1;
		float index_2 = Mathf.CeilToInt (relative);		
		float y1 = lookUp ((int)index_1, data);
		float y2 = lookUp ((int)index_2, data);
		
		float slope = y2 - y1;
		float offset = y1 - slope * index_1;
		
		return slope * relative + offset;
	}
	
	/// <summary>
	/// Clamping flattens the reading at both ends of the table; an empty table throws.
	/// </summary>
	float lookUp (int index, float[] data)
	{
		if (index < 0) { index = 0; }
		if (index >= data.Length) { index = data.Length - 1; }
		return data [index];
	}
}
