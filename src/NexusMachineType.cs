/// <summary>
/// Tells a personal machine apart from a build machine.
/// </summary>
public enum NexusMachineType
{
	Personal,
	BuildMachine,
}
