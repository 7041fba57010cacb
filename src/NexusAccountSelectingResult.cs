/*
 * Outcomes of choosing an account: none, cancelled, source or target selected.
 */
using UnityEngine;

public enum NexusAccountSelectingResult
{
	None,
	Cancelled,
	SourceSelected,
	TargetSelected,
}
