/*
 * Download progress stages, plus a separate set of handling options.
 */
using UnityEngine;

public enum NexusDownloadingStatus
{
	Ready,
	Start,
	Downloading,
	Processing,
	Downloaded,
	Error,
}

public enum NexusDownloadingHandle
{ 
	Default,
	Retry,
	Stop,
	Pause,
	Pass,
}
