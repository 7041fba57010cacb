using System;

/// <summary>
/// The server's UTC clock: SetUTCTime takes the server's time in epoch seconds and keeps its
/// offset from this device's clock.
/// </summary>
public class ServerTime
{
    static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    static ServerTime instance;

    TimeSpan offset = TimeSpan.Zero;

    ServerTime()
    { }

    public static ServerTime Instance
    {
        get { return instance ?? (instance = new ServerTime()); }
    }

    public void SetUTCTime(int serverUtcSeconds)
    {
        offset = GetUTCTime(serverUtcSeconds) - DateTime.UtcNow;
    }

    public DateTime GetUTCTime()
    {
        return DateTime.UtcNow + offset;
    }

    public DateTime GetUTCTime(double utcSeconds)
    {
        return epoch.AddSeconds(utcSeconds);
    }
}
