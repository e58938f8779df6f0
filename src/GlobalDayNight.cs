/// <summary>
/// Game setting: the time of day in hours, and its minutes.
/// </summary>
public static class GlobalDayNight
{
	public static float timeOfDay;
	public static float timeOfDay_min;
}
