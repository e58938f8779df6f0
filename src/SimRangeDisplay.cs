using UnityEngine;

/// <summary>
/// Target distance and radar range that the gunsight reads. The flight model writes it.
/// </summary>
public class SimRangeDisplay : MonoBehaviour
{
	public float distance;
	public float radarRange;
}
