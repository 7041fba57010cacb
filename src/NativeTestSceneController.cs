using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Behaviour comes only from the NexusMonoBehaviour base; Start adds nothing.
/// </summary>
public class NativeTestSceneController : NexusMonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
}
