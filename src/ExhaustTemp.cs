/*
 * Drives an exhaust temperature needle from SimEngineExhaustTemp twenty times a second. The
 * temperature is mapped through tempTable and the angle is added to one axis of the needle's
 * stored starting angles.
 */
using UnityEngine;

public class ExhaustTemp : MonoBehaviour
{
	public SimEngineExhaustTemp exhaustTemp;
	
	public GameObject objIndicator;
	public bool isReverse;

	Transform t;
	public float temp;
	public float[] tempTable;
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
		temp = exhaustTemp.exhaustTemp;		
		angle = getTempFromTable (temp, tempTable);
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
	}
	
	/// <summary>
	/// Example: temperature 50 with UnitPerDash 100 gives relative 0.5, entries 0 and 1, and the
	/// midpoint between them. Values at or below 0 read entry 0.
	/// </summary>
	float getTempFromTable (float value, float[] data)
	{
		float relative = value / UnitPerDash;
		float index_1 = Mathf.CeilToInt (relative) - 1;
		float index_2 = Mathf.CeilToInt (relative);		
		float y1 = lookUp ((int)index_1, data);
		float y2 = lookUp ((int)index_2, data);
		
		float slope = y2 - y1;
		float offset = y1 - slope * index_1;
		
		return slope * relative + offset;
	}
	
	/// <summary>
	/// Indexes are clamped into the table, so readings past the last entry stay at that entry; an
	/// empty table throws.
	/// </summary>
	float lookUp (int index, float[] data)
	{
		if (index < 0) { index = 0; }
		if (index >= data.Length) { index = data.Length - 1; }
		return data [index];
	}
}
