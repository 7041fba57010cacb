using UnityEngine;

/// <summary>
/// The running game's room: its clock runs at the room's time scale (0 while paused).
/// </summary>
public class SBRunGameManager : NexusSingleton<SBRunGameManager>
{
    [SerializeField]
    float roomTimeScale = 1;

    public static SBRunGameManager Room
    {
        get { return Instance; }
    }

    public float smoothDeltaTime
    {
        get { return Time.smoothDeltaTime * roomTimeScale; }
    }

    public float GetRoomTime()
    {
        return roomTimeScale;
    }
}
