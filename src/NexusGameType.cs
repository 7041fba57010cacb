/*
 * Lowercase game identifiers: home is zero and samplegame is four.
 */
using UnityEngine;

public enum NexusGameType
{
	home,
	run,
	pop,
	tsum,
	samplegame,
}
