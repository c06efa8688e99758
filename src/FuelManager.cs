/// <summary>
/// Fuel (energy) refill clock, read by FuelPushServiceHandler for its reminder.
/// </summary>
public static class FuelManager
{
	// Seconds until the fuel is full again.
	public static float RemainingSeconds = 0f;
}
