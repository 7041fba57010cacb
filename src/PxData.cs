/// <summary>
/// Rules of the puzzle game: a heart comes back after heartCoolTime seconds.
/// </summary>
public class PxData : NexusSingleton<PxData>
{
    public long heartCoolTime = 300;
}
