/*
 * Kinds of variant that can differ: language, quality and UI resolution.
 */
using UnityEngine;

public enum NexusVariantCategory
{
	Language,
	Quality,
	UIResolution,
}
