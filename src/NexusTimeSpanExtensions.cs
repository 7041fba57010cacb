/*
 * Formats a TimeSpan using its two largest units among hours, minutes and seconds, leaving out
 * units that are zero.
 */
using System;

public static class NexusTimeSpanExtensions
{
    public static string GetTimeSpanString(this TimeSpan span)
    {
        string h = span.Hours > 0 ? span.Hours.ToString() + "h" : string.Empty;
        string m = span.Minutes > 0 ? span.Minutes.ToString() + "m" : string.Empty;
        string s = span.Seconds > 0 ? span.Seconds.ToString() + "s" : string.Empty;

        // Days are ignored. A zero lower unit leaves a trailing space, so 2h 0m 9s gives "2h ",
        // and a zero span gives an empty string.
        if (span.Hours > 0)
        {
            return h + ' ' + m;
        }
        else if (span.Minutes > 0)
        {
            return m + ' ' + s;
        }
        else
        {
            return s;
        }
    }
}
