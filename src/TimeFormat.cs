using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Time and duration text, and the Beijing date that the daily rules read. Beijing time is the
/// server time (TimeSystem.RealTime, seconds since 1970 already moved to UTC+8) plus the game time
/// run since it was fetched; until the first fetch it is 0, so GetNowDay returns 0.
/// </summary>
public class TimeFormat : MonoBehaviour
{
	static readonly string Units = "日时分秒";
	static readonly long[] UnitSeconds = { 86400, 3600, 60, 1 };

	//北京时间的秒数
	static double GetBeijingSeconds()
	{
		TimeSystem TSystem = PlayerData.Me.GetTimeSystem();
		if (TSystem.RealTime <= 0)
		{
			return 0;
		}
		return TSystem.RealTime + (Time.time - TSystem.IntoGameTime);
	}

	public static DateTime GetBeijingTime()
	{
		return new DateTime(1970, 1, 1).AddSeconds(GetBeijingSeconds());
	}

	public static string GetBeijingTimeTotalSeconds()
	{
		return string.Empty + (long)GetBeijingSeconds();
	}

	/// <summary>
	/// Whole Beijing days since 1970-01-01; 0 while the server time is unknown.
	/// </summary>
	public static int GetNowDay()
	{
		return (int)(GetBeijingSeconds() / 86400);
	}

	public static int GetNowBeijingDayTime()
	{
		return GetNowDay();
	}

	public static int GetNowHour()
	{
		return GetBeijingTime().Hour;
	}

	/// <summary>
	/// Day of the week, 0 for Sunday.
	/// </summary>
	public static int GetNowWeeks()
	{
		return (int)GetBeijingTime().DayOfWeek;
	}

	/// <summary>
	/// Clock text of a world time in seconds. Format names the parts out of "日时分秒"; every part is
	/// taken within the next larger unit, so hours run 0-23. With a separator the parts are joined
	/// by it, two digits from the hour on ("08:05"); without one each number is followed by its
	/// unit's letter in English ("8h5m").
	/// </summary>
	public static string GetTimeFormat_1(long Seconds, string Format, string Separator = "")
	{
		return GetText(Seconds, Format, Separator, true);
	}

	/// <summary>
	/// Duration text in the same form, but the first part shown also holds the larger units left
	/// out: 30 hours in "时分" give 30 hours.
	/// </summary>
	public static string GetTimeFormat_2(long Seconds, string Format, string Separator = "")
	{
		return GetText(Seconds, Format, Separator, false);
	}

	static string GetText(long Seconds, string Format, string Separator, bool IsClock)
	{
		// A span that has already run out shows as zero.
		long Remain = Math.Max(Seconds, 0);
		StringBuilder Text = new StringBuilder();
		for (int i = 0; i < Units.Length; i++)
		{
			if (Format.IndexOf(Units[i]) < 0)
			{
				continue;
			}
			long Value;
			if (IsClock)
			{
				Value = (i == 0 ? Remain : Remain % UnitSeconds[i - 1]) / UnitSeconds[i];
			}
			else
			{
				Value = Remain / UnitSeconds[i];
				Remain %= UnitSeconds[i];
			}

			if (string.IsNullOrEmpty(Separator))
			{
				Text.Append(Value).Append("dhms"[i]);
			}
			else
			{
				if (Text.Length > 0)
				{
					Text.Append(Separator);
				}
				Text.Append(i == 0 ? Value.ToString() : Value.ToString("D2"));
			}
		}
		return Text.ToString();
	}
}
