/// <summary>
/// Game setting: whether the easy flight model is chosen.
/// </summary>
public static class GlobalInput
{
	public static bool easyFlightModel;
}
