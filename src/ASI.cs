/*
 * Turns the aircraft's forward airspeed into a needle angle twenty times a second. Start stores
 * the needle's starting local angles. Each SlowUpdate maps the converted speed through speedTable
 * and adds the result to one axis of that stored base, so the angle never builds up from tick to
 * tick.
 */
using UnityEngine;

public class ASI : MonoBehaviour
{
	public bool debug;
	public SimAircraft aircraft;
	float updatePeriod = 0.05f;
	public float UnitPerDash = 100f;
	public string RotateAxis = "Z";
	public GameObject objIndicator;	
	public bool isReverse;
	
	Transform t;
	public float speed;
	public float convertionFactor = 1.9438444f;
	public float[] speedTable;
	Vector3 orgAngles;
	
	float angle;
	
	void Start ()
	{
		t = objIndicator.transform;
		orgAngles = t.transform.localEulerAngles;
		InvokeRepeating("SlowUpdate", 0f, updatePeriod);
	}
	
	void SlowUpdate ()
	{
		// With debug set, speed keeps its inspector value, so the needle can be driven by hand.
		if (!debug) { speed = aircraft.fwdAirspeed * convertionFactor; }
		angle = getSpeedFromTable (speed, speedTable);
		if (isReverse) { angle = -angle; }
		
		// An axis name other than X, Y or Z leaves the needle where it is.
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
	}
	
	/// <summary>
	/// Interpolates between table entries that are UnitPerDash apart. Example: speed 250 with
	/// UnitPerDash 100 gives relative 2.5, entries 2 and 3, and an angle halfway between them.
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
	/// Out-of-range indexes are pulled to the first or last entry, so the reading goes flat below
	/// zero and past the end of the table; an empty table throws.
	/// </summary>
	float lookUp (int index, float[] data)
	{
		if (index < 0) { index = 0; }
		if (index >= data.Length) { index = data.Length - 1; }
		return data [index];
	}
}
