/*
 * Keeps timed status effects in the hero's BuffDic, keyed by the buff ID as a string. AddBuff and
 * DeleteBuff edit that dictionary. BuffSetUp, called from elsewhere, removes buffs whose duration
 * has passed and periodically subtracts each remaining buff's hp, food and vigor costs, taken from
 * the role_attribute_buff table.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffModule : MonoBehaviour
{

    public static void AddBuff(int BuffID)
    {
        HeroInfo Hero = PlayerData.Me.GetHero();

        // Adding an ID that is already present does nothing, so the buff keeps its original
        // StartTime.
        if (!Hero.BuffDic.ContainsKey(string.Empty + BuffID))
        {
            BuffInfo Info = new BuffInfo();
            Info.ID = BuffID;
            Info.StartTime = string.Empty + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;

            Hero.BuffDic[string.Empty + BuffID] = Info;
        }
    }

    public static void DeleteBuff(int BuffID)
    {
        HeroInfo Hero = PlayerData.Me.GetHero();

        if (Hero.BuffDic.ContainsKey(string.Empty + BuffID))
        {
            Hero.BuffDic.Remove(string.Empty + BuffID);
        }
    }

    public static void BuffSetUp()
    {
        HeroInfo Hero = PlayerData.Me.GetHero();
        long NowTime = PlayerData.Me.GetWorldInfo().TheWorldTimeLong;

        if (Hero.BuffDic.Count > 0)
        {
            // The keys are copied first because DeleteBuff removes entries from the dictionary
            // inside this loop.
            List<string> BuffKeyList = new List<string>(Hero.BuffDic.Keys);
            foreach (string Key in BuffKeyList)
            {
                if (Hero.BuffDic.ContainsKey(Key))
                {
                BuffInfo Info = Hero.BuffDic[Key];
                
                // A ContinueTime of 0 never expires. Otherwise, for example, StartTime 1000,
                // ContinueTime 7200 and NowTime 9000 give 8000, which is not below 7200, so the
                // buff is removed.
                if (long.Parse(Info.ContinueTime) == 0 || NowTime - long.Parse(Info.StartTime) < long.Parse(Info.ContinueTime))
                {
                    //如果已经过了1个小时触发Buff
                    if (NowTime - long.Parse(Info.LastEffectTime) > 3600)
                    {
                        // LastEffectTime marks the previous tick, so each buff applies its costs
                        // at most once per more than 3600 world seconds. If the
                        // role_attribute_buff row is missing, LastEffectTime is left unchanged.
                        CSV.role_attribute_buff ThisBuff = CSV.role_attribute_buff.Get(Info.ID);

                        if (ThisBuff != null)
                        {
                            global::Hero.ChangeHeroHp(-ThisBuff.reduce_hp);
                            global::Hero.ChangeHeroFood(-ThisBuff.reduce_food);
                            global::Hero.ChangeHeroVigor(-ThisBuff.reduce_vigor);
                            Info.LastEffectTime = string.Empty + NowTime;
                        }
                    }
                }
                else
                {
                    DeleteBuff(Info.ID);
                }
            }
            }
        }
    }
}
