/*
 * Reads G load as the negated local height of a weight transform, then smooths and clamps it. It
 * publishes the load to GlobalGameSession and sets a needle, twenty times a second. The weight is
 * hidden for the first five seconds after Awake. After PilotEjected the published load is held at
 * 0 and camera shake stops.
 */
using UnityEngine;

public class Gmeter : MonoBehaviour
{
	public bool act = true;

	public Transform tweight;
	public float GLoad;
	public Transform tNeedle;
	public float maxAngle = 228.855f;
	public float maxG = 5f;
	public float minG = -2f;
	float angle;
	public float g;
	public string pivot = "Z";
	public bool isReverse;

	void Awake ()
	{
		tweight.gameObject.SetActive (false);
		Invoke ("EnableWeight", 5f);
	}

	void EnableWeight ()
	{
		tweight.gameObject.SetActive (true);
	}

	void Start ()
	{
		InvokeRepeating ("SlowUpdate", 0.05f, 0.05f);
	}

	void PilotEjected ()
	{
		act = false;	
	}

	void SlowUpdate ()
	{	
		if (!act) {
			GlobalGameSession.gLoad = 0;
			return;
		}
		GLoad = -tweight.localPosition.y;		
		// Lerp with deltaTime closes only part of the gap each tick, and the result is then held
		// within minG..maxG.
		g = Mathf.Lerp (g, GLoad, Time.deltaTime);
		g = Mathf.Min (g, maxG);
		g = Mathf.Max (g, minG);
		GlobalGameSession.gLoad = g;

		if (tNeedle) {
			// Example: 2.5 G with the defaults gives 2.5 / 5 * 228.855, about 114.4 degrees.
			angle = g / maxG * maxAngle;
			if (isReverse) {
				angle = -angle;
			}
			switch (pivot) {
			case "Z":
				// All three axes are set, with 0 on the other two, so the needle's starting angles
				// are replaced.
				tNeedle.localEulerAngles = new Vector3 (0, 0, angle);
				break;
			case "Y":
				tNeedle.localEulerAngles = new Vector3 (0, angle, 0);				
				break;
			case "X":
				tNeedle.localEulerAngles = new Vector3 (angle, 0, 0);
				break;
			}
		}
	}
	
	void Update ()
	{
		if (g > 1f && act) {
			// This runs every frame while g stays above 1; example: 4 G sends a shake of 0.0008.
			Camera.main.BroadcastMessage ("ShakeCameraInOneSecond", Mathf.Abs (g) * 0.0002f, SendMessageOptions.DontRequireReceiver);
		}
	}
}
