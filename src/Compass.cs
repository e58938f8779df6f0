/*
 * Turns an indicator to the aircraft's world yaw minus offset, twenty times a second.
 */
using UnityEngine;

public class Compass : MonoBehaviour {
public Transform tAircraft;
public Transform tIndicator;
public float heading;
public float offset;
public string RotateAxis = "Y";
public bool isReverse;	
	
	Vector3 orgAngles;

	// Use this for initialization
	void Start () {
		InvokeRepeating("SlowUpdate", 0f, updatePeriod);
		orgAngles = tIndicator.localEulerAngles;
	}
	float updatePeriod = 0.05f;
	void SlowUpdate () {
		// The world yaw is read in 0..360, so subtracting offset can give a negative heading.
		heading = tAircraft.rotation.eulerAngles.y - offset ;
		if (isReverse) { heading = -heading; }
		if(tIndicator){
			// The chosen axis gets the heading itself, not a sum with the stored angle.
			switch (RotateAxis) {
			case "X":
				tIndicator.transform.localEulerAngles = new Vector3 (heading, orgAngles.y, orgAngles.z);
				break;
			case "Y":
				tIndicator.transform.localEulerAngles = new Vector3 (orgAngles.x, heading, orgAngles.z);
				break;
			case "Z":
				tIndicator.transform.localEulerAngles = new Vector3 (orgAngles.x, orgAngles.y, heading);
				break;
			}
		}
	}

}
