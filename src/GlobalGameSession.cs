/// <summary>
/// Session state: the g-load that Gmeter publishes.
/// </summary>
public static class GlobalGameSession
{
	public static float gLoad;
}
