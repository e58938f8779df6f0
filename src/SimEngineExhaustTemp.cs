using UnityEngine;

/// <summary>
/// Engine exhaust temperature that the instruments read. The flight model writes it.
/// </summary>
public class SimEngineExhaustTemp : MonoBehaviour
{
	public float exhaustTemp;
}
