using System;

// The game's clock: the local time.
public static class TimeData
{
    public static bool isTimeSet = true;

    public static DateTime ApplicationNowTime
    {
        get { return DateTime.Now; }
    }
}
