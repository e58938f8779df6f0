/*
 * Moves a fuel needle twice a second toward an angle proportional to internal fuel per tank. A
 * scene object named txtFuel is hidden or shown in Start according to a global network flag. It is
 * shown again when this component is destroyed.
 */
using UnityEngine;

public class FUEL : MonoBehaviour
{
	public SimFuelConsumption fuelCons;
	public float maxFuel_lbs = 7000f;	
	public float maxAngle = 320f;
	public Transform tNeedle;
	public Transform tNeedle1;
	float angle;
	public string pivot = "Z";

	public bool isReverse;	
	public float conversionFactor = 2.2f;
	
	GameObject fuelDisplay;
	public int numTank = 1;

	void Start ()
	{
		InvokeRepeating ("SlowUpdate", 0f, 0.5f);
		fuelDisplay = GameObject.Find ("txtFuel");
		if (fuelDisplay) {
			if (GlobalNetwork.isNoFuelDisplay) {
				fuelDisplay.SetActive (false);	
			} else {
			    fuelDisplay.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Shows the text again so it is not left hidden after the gauge goes away.
	/// </summary>
	void OnDestroy ()
	{
		if (fuelDisplay) {
			fuelDisplay.SetActive (true);	
		}
	}
	
	void SlowUpdate ()
	{
		// Example: fuel 1000, factor 2.2, one tank, 7000 max and 320 degrees gives 2200 / 7000 *
		// 320, about 100.6 degrees. Only the top is capped.
		angle = fuelCons.currentIntFuel * conversionFactor / numTank / maxFuel_lbs * maxAngle;
		if (angle > maxAngle) {
			angle = maxAngle;	// cap angle to max
		}
		if (isReverse) {
			angle = -angle;
		}
		switch (pivot) {
		case "X":
			// Each call moves the needle a fraction of the remaining gap, scaled by the frame's
			// deltaTime rather than the 0.5 second period, so it eases in over several ticks.
			tNeedle.localEulerAngles = new Vector3 (Mathf.LerpAngle (tNeedle.localEulerAngles.x, angle, Time.deltaTime * 5), tNeedle.localEulerAngles.y, tNeedle.localEulerAngles.z);
			break;
		case "Y":
			tNeedle.localEulerAngles = new Vector3 (tNeedle.localEulerAngles.x, Mathf.LerpAngle (tNeedle.localEulerAngles.y, angle, Time.deltaTime * 5), tNeedle.localEulerAngles.z);
			break;
		case "Z":
			tNeedle.localEulerAngles = new Vector3 (tNeedle.localEulerAngles.x, tNeedle.localEulerAngles.y, Mathf.LerpAngle (tNeedle.localEulerAngles.z, angle, Time.deltaTime * 5));
			break;
		}
		if (tNeedle1) {
			tNeedle1.rotation = tNeedle.rotation;
		}
	}
	
}
