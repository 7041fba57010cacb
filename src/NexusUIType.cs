/// <summary>
/// Picks between the NGUI and UGUI interface toolkits.
/// </summary>
public enum NexusUIType
{
	NGUI,
    UGUI,
}
