/*
 * Purchase product kinds: consumable, non-consumable or subscription.
 */
using UnityEngine;

public enum NexusIAPProductType
{
	Consumable,
	NonConsumable,
	Subscribe,
}
