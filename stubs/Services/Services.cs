// Host/test hook, not part of any SDK: resets the state every service stand-in keeps.

/// <summary>
/// Resets every service stand-in, so nothing (listeners, inventory, flags) leaks from one test to the next.
/// </summary>
public static class Services
{
	public static void Reset()
	{
		HeyzapLib.Reset();
		AdColony.Reset();
		Swarm.Reset();
		SwarmLoginManager.Reset();
		SwarmStore.Reset();
		SwarmUserInventory.Reset();
		PlayHavenManager.Reset();
		PlayHavenBinding.Reset();
	}
}
