/// <summary>
/// Game setting: whether the fuel text is hidden.
/// </summary>
public static class GlobalNetwork
{
	public static bool isNoFuelDisplay;
}
