/// <summary>
/// Game setting: the scale of fuel consumption, 1 unless set.
/// </summary>
public static class GlobalDifficulty
{
	public static float fuelConsumptionScale = 1f;
}
