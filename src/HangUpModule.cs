/*
 * Computes and grants idle rewards for the monster crypt. SettlementBonus rebuilds two pending
 * lists in the crypt info from the time elapsed since LastGetRewardTime: fixed rewards scaled by
 * minutes, plus one random drop roll per minute, both taken from the cave_content_def row for the
 * current level. putRewardInBack then grants every pending entry through DropModule.AddDropProp,
 * so settlement must run before it. GetDropInfo merges entries by type and ID so that each pair
 * appears once per list.
 */
using UnityEngine;
using System.Collections.Generic;

public class HangUpModule : MonoBehaviour
{

    /// <summary>
    /// 删除上一次挂机的随机掉落
    /// </summary>
    public static void ClearLastDropInfo()
    {
        MonsterCryptInfo _MonsterCryptInfo = PlayerData.Me.GetMonsterCrypt();
        _MonsterCryptInfo.FixPropList.Clear();
        _MonsterCryptInfo.OtherPropList.Clear();
    }



    /// <summary>
    /// !!!挂机结算奖励
    /// </summary>
    public static void SettlementBonus()
    {

        ClearLastDropInfo();

        MonsterCryptInfo _MonsterCryptInfo = PlayerData.Me.GetMonsterCrypt();

        // The string '0' marks a crypt that was never settled. It is replaced with the current
        // time, so the first settlement finds zero elapsed time and grants no rewards.
        if (_MonsterCryptInfo.LastGetRewardTime == "0")
        {
            _MonsterCryptInfo.LastGetRewardTime = TimeFormat.GetBeijingTimeTotalSeconds();
        }

        double GetTime = double.Parse(TimeFormat.GetBeijingTimeTotalSeconds()) - double.Parse(_MonsterCryptInfo.LastGetRewardTime);//获取挂机奖励的时间

        // Elapsed time is capped at seven days (604800 seconds).
        if (GetTime > (60 * 60 * 24 * 7))
        {
            GetTime = (60 * 60 * 24 * 7);
        }

        // Only whole minutes count; for example, 7230 seconds gives 120 minutes, and anything
        // under 60 seconds grants nothing.
        int GetTimeMin = (int)(GetTime / 60);//获取挂机的分钟数

        if (GetTimeMin > 0)
        {
            CSV.cave_content_def cave_content_def = CSV.cave_content_def.Get(GetNowLv());

            for (int i = 0; i < cave_content_def.handup_reward_type.Length; i++)//获取固定奖励类型
            {
                PropInfo _PropInfo = GetDropInfo(_MonsterCryptInfo.FixPropList, cave_content_def.handup_reward_type[i], cave_content_def.handup_reward_id[i]);
                // Fixed amounts are per minute, so a reward number of 5 over 120 minutes adds 600.
                _PropInfo.Num += cave_content_def.handup_reward_num[i] * GetTimeMin;
            }
            // At the seven-day cap this makes 10080 calls to AnalysisDrop.
            for (int i = 0; i < GetTimeMin; i++)//获取其他掉落
            {

                //解析掉落
                List<string> dropModelInfoList = DropModule.AnalysisDrop(cave_content_def.handup_rand_drop_id);

                // AnalysisDrop returns null if the idle drop ID is 0 or unknown, so there is
                // nothing to add.
                if (dropModelInfoList == null)
                {
                    continue;
                }
                for (int j = 0; j < dropModelInfoList.Count; j++)
                {
                    string[] Info = dropModelInfoList[j].Split('|');
                    int Type = int.Parse(Info[0].Split('=')[1]);
                    int ID = int.Parse(Info[1].Split('=')[1]);
                    int Num = int.Parse(Info[2].Split('=')[1]);
                    PropInfo _PropInfo = GetDropInfo(_MonsterCryptInfo.OtherPropList, Type, ID);
                    _PropInfo.Num += Num;
                }
            }
        }



    }





    /// <summary>
    /// 增加掉落到背包中
    /// </summary>
    public static void putRewardInBack()
    {
        MonsterCryptInfo _MonsterCryptInfo = PlayerData.Me.GetMonsterCrypt();

        // Both lists are granted as they stand and are not cleared here; ClearLastDropInfo empties
        // them at the next settlement.
        for (int i = 0; i < _MonsterCryptInfo.FixPropList.Count; i++)
        {
            PropInfo _PropInfo = _MonsterCryptInfo.FixPropList[i];
            DropModule.AddDropProp(_PropInfo.Type, _PropInfo.ID, _PropInfo.Num);
        }

        for (int i = 0; i < _MonsterCryptInfo.OtherPropList.Count; i++)
        {
            PropInfo _PropInfo = _MonsterCryptInfo.OtherPropList[i];
            DropModule.AddDropProp(_PropInfo.Type, _PropInfo.ID, _PropInfo.Num);
        }
    }







    public static PropInfo GetDropInfo(List<PropInfo> Plist, int type, int id)
    {
        MonsterCryptInfo _MonsterCryptInfo = PlayerData.Me.GetMonsterCrypt();
        for (int i = 0; i < Plist.Count; i++)
        {
            if (Plist[i].Type == type && Plist[i].ID == id)
            {
                return Plist[i];
            }
        }

        // A missing type/ID pair is created with count 0 and appended, and that same object is
        // returned so callers can add to Num in place.
        PropInfo _PropInfo = PropModule.CreatProp(type, id, 0);
        Plist.Add(_PropInfo);
        return _PropInfo;
    }


    public static int GetDropNum(List<PropInfo> Plist, int type, int id)
    {
        MonsterCryptInfo _MonsterCryptInfo = PlayerData.Me.GetMonsterCrypt();
        for (int i = 0; i < Plist.Count; i++)
        {
            if (Plist[i].Type == type && Plist[i].ID == id)
            {
                return Plist[i].Num;
            }
        }
        // Returns 0 when the pair is absent; unlike GetDropInfo, this never adds to the list.
        return 0;
    }










    /// <summary>
    /// 当前挂机层级
    /// </summary>
    /// <returns></returns>
    public static int GetNowLv()
    {
        MonsterCryptInfo _MonsterCryptInfo = PlayerData.Me.GetMonsterCrypt();
        CSV.system_chapter2_def _system_chapter2_def = CSV.system_chapter2_def.Get(3);

        // The level is the stored Lv plus one, capped at storey_max from system_chapter2_def row
        // 3. For example, Lv 4 with a max of 10 gives 5, and Lv 10 gives 10.
        int NowLv = _MonsterCryptInfo.Lv + 1;
        if (NowLv > _system_chapter2_def.storey_max)
        {
            NowLv = _system_chapter2_def.storey_max;
        }
        return NowLv;
    }

}
