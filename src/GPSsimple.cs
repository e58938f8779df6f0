/*
 * Fills four text displays every updatePeriod seconds with the ground track, the current turn
 * point's name, its scaled distance and a relative bearing to it. Start creates a child helper
 * transform at this object's origin. That helper is used only to aim at the turn point. ContAngle
 * and AngleDir together turn an unsigned angle into a signed one about an up vector.
 */
using UnityEngine;

public class GPSsimple : MonoBehaviour
{
	public SimAircraft aircraft;

	public Transform[] turnPoints;

	public int curTPIndex;

	float trk;
	float dist;
	float brg;

	public TextMesh textTrack;
	public TextMesh textTP;
	public TextMesh textDist;
	public TextMesh textBrg;

	Transform t;
	Transform temp;	
	
	public float updatePeriod = 0.5f;

	void Start ()
	{
		InvokeRepeating ("SlowUpdate", 0f, updatePeriod);
		t = transform;
		temp = new GameObject ().transform;
		temp.parent = t;
		temp.localPosition = Vector3.zero;
		temp.localEulerAngles = Vector3.zero;
		
		// Entry 0, where there is one, is replaced by the wpHome object. A missing tag throws here.
		if (turnPoints.Length > 0) { turnPoints [0] = GameObject.FindGameObjectWithTag ("wpHome").transform; }
	}
	void SlowUpdate ()
	{	
		// Nothing updates until the aircraft has a rigidbody reference.
		if(aircraft.myRigid==null) return;
		// Track is the signed angle from world forward to the velocity about world up, wrapped
		// from -180..180 into 0..360. Example: -90 becomes 270.
		trk = Mathf.RoundToInt (ContAngle (Vector3.forward, aircraft.myRigid.velocity, Vector3.up));

		if (trk < 0) {
			trk = trk + 360;
		}
		
		// This check runs after negative values are wrapped, so it is never true.
		if (trk == -1) {
			textTrack.text = "___";
		} else {
			textTrack.text = string.Format ("{0:000}", trk);
		}
		
		if (turnPoints.Length > 0) {
			// curTPIndex must stay within turnPoints.
			textTP.text = turnPoints [curTPIndex].name;
			dist = Vector3.Distance (aircraft.transform.position, turnPoints [curTPIndex].position);

			// Distance in scene units is multiplied by the constant and rounded to one decimal;
			// the space in the format pads the text.
			textDist.text = string.Format ("{0: 0.0}", System.Math.Round (dist * 0.0005399570218287408, 1));

			temp.LookAt (turnPoints [curTPIndex]);
			// Zeroing the x rotation removes pitch, so a higher or lower turn point does not
			// change the bearing.
			temp.localEulerAngles = new Vector3 (0, temp.localEulerAngles.y, temp.localEulerAngles.z);

			// Negating the angle from the target direction to this object's forward gives the
			// angle from forward to the target, which is then wrapped into 0..360.
			brg = -Mathf.RoundToInt (ContAngle (temp.forward, t.forward, t.up));	
			if (brg < 0) {
				brg = brg + 360;
			}		
			textBrg.text = string.Format ("{0:000}", brg);
		} else {
			textTP.text = "__________";
			textDist.text = "____";
			textBrg.text = "___";
		}
	}
	
	float ContAngle (Vector3 fwd, Vector3 targetDir, Vector3 upDir)
	{
		float angle = Vector3.Angle (fwd, targetDir);
		
		if (AngleDir (fwd, targetDir, upDir) == -1f) {
			return -angle;
		} else {
			return angle;
		}
	}
	
	/// <summary>
	/// The sign of the cross product's projection on up gives the turn direction; parallel vectors
	/// give 0, and ContAngle then keeps the angle positive.
	/// </summary>
	float AngleDir (Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
		Vector3 perp = Vector3.Cross (fwd, targetDir);
		float dir = Vector3.Dot (perp, up);
		
		if (dir > 0.0f) {
			return 1.0f;
		} else if (dir < 0.0f) {
			return -1.0f;
		} else {
			return 0.0f;
		}
	} 
	
}
