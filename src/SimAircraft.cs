using UnityEngine;

/// <summary>
/// Flight model state that the instruments read: forward airspeed in m/s, altitude and the
/// aircraft's rigidbody. The flight model writes it.
/// </summary>
public class SimAircraft : MonoBehaviour
{
	public float fwdAirspeed;
	public float altitude;
	public Rigidbody myRigid;
}
