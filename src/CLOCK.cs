/*
 * Sets the hour and minute needles once a second from the global time of day, starting one second
 * after Start. Either needle may be unassigned; each is written only when present.
 */
using UnityEngine;

public class CLOCK : MonoBehaviour {
public Transform tHourNeedle;
public Transform tMinNeedle;

public string RotateAxis = "Z";
public bool isReverse;	

	float angle_hour;
	float angle_min;
	Vector3 org_min;
	Vector3 org_hour;
	
	// Use this for initialization
	void Start () {
		InvokeRepeating("SlowUpdate", 1f, 1f);
		if(tMinNeedle){ org_min = tMinNeedle.localEulerAngles; }
		if(tHourNeedle){ org_hour = tHourNeedle.localEulerAngles ; }
	}
	
		void SlowUpdate () {
		// One full turn per 60 minutes and per 12 hours. Example: timeOfDay 15 gives 450 degrees,
		// the same position as 3 o'clock.
		angle_min = GlobalDayNight.timeOfDay_min / 60f * 360f ;		
		angle_hour = GlobalDayNight.timeOfDay / 12f * 360f ;
		if (isReverse) {
			angle_min = -angle_min;
			angle_hour = -angle_hour;
		}
		
		// The chosen axis gets the computed angle itself rather than a sum with the stored angle;
		// the stored values fill only the other two axes.
		switch (RotateAxis) {
		case "X":
			if(tHourNeedle){ tHourNeedle.localEulerAngles = new Vector3 (angle_hour, org_hour.y, org_hour.z); }
			if(tMinNeedle){	tMinNeedle.localEulerAngles = new Vector3 (angle_min, org_min.y, org_min.z); }
			break;
		case "Y":
			if(tHourNeedle){ tHourNeedle.localEulerAngles = new Vector3 (org_hour.x, angle_hour, org_hour.z); }
			if(tMinNeedle){	tMinNeedle.localEulerAngles = new Vector3 (org_min.x, angle_min, org_min.z); }
			break;
		case "Z":
			if(tHourNeedle){ tHourNeedle.localEulerAngles = new Vector3 (org_hour.x, org_hour.y, angle_hour); }
			if(tMinNeedle){	tMinNeedle.localEulerAngles = new Vector3 (org_min.x, org_min.y, angle_min); }
			break;
		}
	}
}
