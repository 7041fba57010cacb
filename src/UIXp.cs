/*
 * An id with its previous and current XP values, all stored as longs.
 */
using UnityEngine;


public struct UIXp
{
    public long id;
    public long prevXp;
    public long currXp;
}
