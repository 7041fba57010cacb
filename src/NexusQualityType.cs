/*
 * Two quality variants, hq at zero and lq at one.
 */
using UnityEngine;

public enum NexusQualityType
{
	hq,
	lq,
}
