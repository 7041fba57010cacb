/*
 * Adds an in-place bubble sort to List<T>, swapping neighbours whenever the comparison returns a
 * positive value.
 */
using System;
using System.Collections.Generic;

public static class NexusListExtensions
{
    public static void BubbleSort<T>(this List<T> list, Comparison<T> comparison)
    {
        // Runs Count-1 full passes with no early exit; equal items are never swapped, so they keep
        // their order.
        for (int i = 0; i < list.Count - 1; ++i)
        {
            for (int j = 1; j < list.Count; ++j)
            {
                if (0 < comparison(list[j - 1], list[j]))
                {
                    T temp = list[j];
                    list[j] = list[j - 1];
                    list[j - 1] = temp;
                }
            }
        }
    }
}
