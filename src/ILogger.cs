/*
 * A logger contract that receives a Unity LogType, a tag and the message text.
 */
using UnityEngine;

public interface ILogger
{
    void log(LogType type, string tag, string logString);
}
