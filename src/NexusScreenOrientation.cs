/*
 * Screen orientation choices: Portrait, Landscape or Auto, in that order.
 */
using UnityEngine;

public enum NexusScreenOrientation
{
	Portrait,
	Landscape,
	Auto,
}
