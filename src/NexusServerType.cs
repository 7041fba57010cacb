/*
 * Server environments to target: Dev, QA or Live, in that order.
 */
using UnityEngine;

public enum NexusServerType
{
	Dev,
	QA,
	Live,
}
