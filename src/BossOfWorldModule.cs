/*
 * Static helpers over the shared BossOfWorld record: they replace the boss when the match changes,
 * check the weekly open window by day and hour, and roll the boss HP from a per-day config table.
 */
using UnityEngine;
using CSV;

public class BossOfWorldModule : MonoBehaviour
{
    //设置Boss
    public static void UpdateBossOfWorld(int matchID, int BossID)
    {
        BossOfWorld bossOfWorld = PlayerData.Me.GetBossOfWorld();
        // Only a new matchID replaces the boss, so repeated calls for the same match keep BossID.
        if (bossOfWorld.matchID != matchID)
        {
            bossOfWorld.matchID = matchID;
            bossOfWorld.BossID = BossID;
            Boss_of_World_def boss_World_Def = Boss_of_World_def.Get(1);
        }
    }


    //判断是否开启
    public static bool BossOfWorldIsOpen()
    {
        int weeks = TimeFormat.GetNowWeeks();
        int hour = TimeFormat.GetNowHour();
        // Closed from hour 22 of day 0 until before hour 4 of day 1.
        if ((weeks == 0 && hour >= 22) || (weeks == 1 && hour < 4))
        {
            return false;
        }
        return true;
    }


    //设置血量
    public static void UpdateBossHp()
    {
        int nowWeeks = TimeFormat.GetNowWeeks();
        // Day 0 maps to 7 so days index boss_hp from 0 to 6. Example: day 3 uses max boss_hp[2]
        // and min boss_hp[3]; with seven entries, the last day has min 0. Integer Random.Range
        // excludes maxHp.
        if (nowWeeks == 0)
        {
            nowWeeks = 7;
        }
        Debug.Log("" + nowWeeks);
        BossOfWorld bossOfWorld = PlayerData.Me.GetBossOfWorld();
        Boss_of_World_def boss_World_Def = Boss_of_World_def.Get(1);
        int maxHp = boss_World_Def.boss_hp[nowWeeks - 1];
        int minHp = 0;
        if (boss_World_Def.boss_hp.Length > nowWeeks)
        {
            minHp = boss_World_Def.boss_hp[nowWeeks];
        }
        bossOfWorld.BossHp = Random.Range(minHp, maxHp);
        Debug.Log(" bossOfWorld.BossHp:" + bossOfWorld.BossHp);
    }

}
