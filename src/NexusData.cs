/*
 * Empty base class for the data rows held by NexusDataTable.
 */
using UnityEngine;

public class NexusData
{
}
