/*
 * Three game service connection states: disconnected, connecting and connected.
 */
using UnityEngine;

public enum NexusGameServiceConnectionState
{
	Disconnected,
    Connecting,
    Connected,
}
