/// <summary>
/// Version profiles for the two mobile platforms, Android and iOS.
/// </summary>
public enum NexusVersionProfileType
{
	Android,
    iOS,
}
