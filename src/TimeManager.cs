/*
 * Static helpers on the device's local clock: the day of the year, whether the ranking refresh
 * window is open, a lossless DateTime round trip through text, and seconds to and from clock text.
 */
using System;
using System.Globalization;

public static class TimeManager
{
    /// <summary>The daily ranking list is refreshed between these hours.</summary>
    public const int RefreshStartHour = 5;
    public const int RefreshEndHour = 24;

    public static int getTodayOfYear()
    {
        return DateTime.Now.DayOfYear;
    }

    public static bool canRefreshList()
    {
        int hour = DateTime.Now.Hour;
        // Hours run from 0 to 23, so the bound of 24 never cuts anything off and the window lasts
        // from 05:00 until midnight.
        return hour >= RefreshStartHour && hour < RefreshEndHour;
    }

    public static string ConvertDateTimeToString(DateTime time)
    {
        return time.ToBinary().ToString(CultureInfo.InvariantCulture);
    }

    public static DateTime ConvertDateTimeFromBinaryString(string binary)
    {
        long value;
        // Text that is not a whole number gives DateTime.MinValue instead of throwing.
        return long.TryParse(binary, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? DateTime.FromBinary(value) : DateTime.MinValue;
    }

    /// <summary>Seconds as "mm:ss", or "hh:mm:ss" from an hour up.</summary>
    public static string ConvertToString(int seconds)
    {
        if (seconds < 0) seconds = 0;
        // E.g. 3725 seconds gives "01:02:05" and 125 seconds gives "02:05".
        return seconds >= 3600
            ? string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60)
            : string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }

    /// <summary>The seconds in a text that ConvertToString wrote; 0 for an empty text.</summary>
    public static int ConvertToSceond(string text)
    {
        int seconds = 0;
        if (string.IsNullOrEmpty(text)) return 0;
        foreach (string part in text.Split(':'))
        {
            int value;
            int.TryParse(part.Trim(), out value);
            // Each part multiplies the running total by 60, so "01:02:05" gives (1·60+2)·60+5 =
            // 3725; a part that does not parse counts as 0.
            seconds = seconds * 60 + value;
        }
        return seconds;
    }
}
