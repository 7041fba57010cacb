/*
 * Two UI resolution variants: hd at zero and ld at one.
 */
using UnityEngine;


public enum NexusUIResolutionType
{
	hd,
	ld,
}
