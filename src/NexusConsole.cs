/// <summary>
/// The on-screen debug console. The test scenes only make sure that one exists.
/// </summary>
public class NexusConsole : NexusSingleton<NexusConsole>
{
}
