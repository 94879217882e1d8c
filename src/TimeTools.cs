/*
 * Static helpers that format seconds or TimeSpans as zero-padded clock strings and compare two
 * dates by calendar day.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Linq;

/// <summary>
/// 时间工具类
/// </summary>
public class TimeTools
{

    /// <summary>
    /// 得到格式
    /// </summary>
    /// <returns></returns>
    public static string GetMinuteTimeStr(int seconds)
    {
        // Values of an hour or more return an empty string, so the output is always mm:ss; for
        // example 125 seconds gives minute 2 and second 5, formatted "02:05".
        if (seconds >= 3600)
        {
            return string.Empty;
        }
        int minute = seconds / 60;
        int second = seconds % 60;
        StringBuilder sb = new StringBuilder();
        if (minute < 10)
            sb.AppendFormat("0{0}", minute);
        else
            sb.Append(minute.ToString());
        if (second < 10)
            sb.AppendFormat(":0{0}", second);
        else
            sb.Append(":" + second);
        return sb.ToString();
    }

    public static string GetMinuteStrByTs(TimeSpan ts)
    {
        // TotalMinutes is truncated, so minutes are not capped at 59: 75 minutes 3 seconds prints
        // "75:03".
        int minute = (int)ts.TotalMinutes;
        int second = ts.Seconds;
        StringBuilder sb = new StringBuilder();
        if (minute < 10)
            sb.AppendFormat("0{0}", minute);
        else
            sb.Append(minute.ToString());
        if (second < 10)
            sb.AppendFormat(":0{0}", second);
        else
            sb.Append(":" + second);
        return sb.ToString();

    }

    public static string GetHourStrByTs(TimeSpan ts)
    {
        // Hours come from TotalHours, so days roll into the hour field: 1 day 2 h 3 min 4 s gives
        // "26:03:04".
        int hour = (int)ts.TotalHours;
        int minute = ts.Minutes;
        int second = ts.Seconds;
        StringBuilder sb = new StringBuilder();
        if (hour < 10)
            sb.AppendFormat("0{0}", hour);
        else
            sb.Append(hour.ToString());
        if (minute < 10)
            sb.AppendFormat(":0{0}", minute);
        else
            sb.Append(":" + minute.ToString());
        if (second < 10)
            sb.AppendFormat(":0{0}", second);
        else
            sb.Append(":" + second.ToString());
        return sb.ToString();

    }

    /// <summary>
    /// 是否是同一天
    /// </summary>
    /// <returns><c>true</c>, if same day was ised, <c>false</c> otherwise.</returns>
    /// <param name="t1">T1.</param>
    /// <param name="t2">T2.</param>
    public static bool IsSameDay(DateTime t1, DateTime t2)
    {
        // Compares only the calendar fields and ignores the time of day, so 23:59 and 00:00 on the
        // next day are different days.
        return t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day;
    }
}
