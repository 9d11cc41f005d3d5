using System;
using UnityEngine;

/// <summary>
/// Events met on the way. The candidates are the destination's events that are not met on the
/// scene itself (happen type ENCOUNTERED), whose display condition holds, and whose rand_season,
/// rand_weather and rand_time lists hold the current season, weather and time of day (an empty list
/// allows any). One roll over 10000 picks among them by their event_value weights, as the weather
/// draw does; weights that sum under 10000 leave room for no event.
/// </summary>
public class MoveEventModule : MonoBehaviour
{
	public static int GetMoveEventID(int DestinationID)
	{
		WorldBaseInfo World = PlayerData.Me.GetWorldInfo();
		int RandValue = UnityEngine.Random.Range(0, 10000);
		foreach (var item in CSV.instance_event_def.ms_table)
		{
			CSV.instance_event_def def = item.Value;
			if (def.instance_id != DestinationID || def.event_happen_type == (int)EVENT_HAPPEN_TYPE.EVENT_HAPPEN_TYPE_ENCOUNTERED)
			{
				continue;
			}
			if (!IsAllow(def.rand_season, World.SeasonID) || !IsAllow(def.rand_weather, World.WeatherID)
			    || !IsAllow(def.rand_time, World.TimeInterval) || !EventDispCondition.EventIsDisp(def))
			{
				continue;
			}
			if (RandValue < def.event_value)
			{
				return def.id;
			}
			RandValue -= def.event_value;
		}
		return 0;
	}

	static bool IsAllow(int[] List, int Value)
	{
		return List == null || List.Length == 0 || Array.IndexOf(List, Value) >= 0;
	}
}
