/*
 * Sets up the altar summoning puzzle data in the exploration schedule. InitSummonMaterialNum
 * randomly fixes how many of each of the five altar materials a summon needs. UpdateTurtlesInfo
 * rerolls the colors, talk colors and talk IDs of four turtles. When the backpack holds too few of
 * a required material, GetMaterialID reports it, and one winning turtle takes values derived from
 * a randomly chosen missing material; the others get random colors from the toraton table.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerTipsModule : MonoBehaviour
{
    /// <summary>
    /// Compares backpack counts of the five materials named in altar_def row 1 with the required
    /// counts set by InitSummonMaterialNum. It returns, in position order, the IDs of those the
    /// player holds fewer of than needed; the list is empty when all are covered.
    /// </summary>
    private static List<int> GetMaterialID()
    {
        List<int> materialIDList=new List<int>();

        ExplorationSchedule gExplor = PlayerData.Me.GetexplorationSchedule();

        CSV.altar_def csv = CSV.altar_def.Get(1);
        int hasNum = BackpackModule.GetPropNum(csv.position_1_material_type, csv.position_1_material_id);
        int needNum = gExplor.SummonMaterial_1_num;
        if (hasNum < needNum)
        {
            materialIDList.Add(csv.position_1_material_id);
        }

        hasNum = BackpackModule.GetPropNum(csv.position_2_material_type, csv.position_2_material_id);
        needNum = gExplor.SummonMaterial_2_num;
        if (hasNum < needNum)
        {
            materialIDList.Add(csv.position_2_material_id);
        }

        hasNum = BackpackModule.GetPropNum(csv.position_3_material_type, csv.position_3_material_id);
        needNum = gExplor.SummonMaterial_3_num;
        if (hasNum < needNum)
        {
            materialIDList.Add(csv.position_3_material_id);
        }

        hasNum = BackpackModule.GetPropNum(csv.position_4_material_type, csv.position_4_material_id);
        needNum = gExplor.SummonMaterial_4_num;
        if (hasNum < needNum)
        {
            materialIDList.Add(csv.position_4_material_id);
        }

        hasNum = BackpackModule.GetPropNum(csv.position_5_material_type, csv.position_5_material_id);
        needNum = gExplor.SummonMaterial_5_num;
        if (hasNum < needNum)
        {
            materialIDList.Add(csv.position_5_material_id);
        }

        return materialIDList;
    }

    /// <summary>
    /// 初始化神龟数据
    /// </summary>
   public  static void UpdateTurtlesInfo()
    {
       
            ExplorationSchedule gExplor = PlayerData.Me.GetexplorationSchedule();
            CSV.toraton_def csv = CSV.toraton_def.Get(1);
            // An empty list only receives four blank TurtlesInfo entries and no colors, and the
            // rolls happen on a later call. The loop below indexes positions 0 to 3, so the list
            // needs at least four entries.
            if (gExplor.TurtlesList.Count > 0)
            {
                //随机中奖号码
                int login = Random.Range(0, 4);
                //如果神龟死亡，那么随机中奖号码一个未知的
                int WinningNum = -1;
                //中奖号码的提示问题ID
                int WinningTalkID = 0;
                //中奖号码的提示颜色
                int WinningTalkColor = 0;
                //中奖号码的提示颜色
                int WinningColor = 0;
              
            //是否存神发起者已经宣布过真相号码
                bool isDeadReleaseBeginTruth = false;

            List<int> materialIDList =GetMaterialID();

            // Without a missing material WinningNum stays -1, so no turtle takes the winning
            // branch and all four get random colors.
            if (materialIDList.Count > 0)
            {
                WinningNum = Random.Range(0, 4);

                int materialID = materialIDList[Random.Range(0, materialIDList.Count)];

                // WinningColor and WinningTalkID both take the material ID's offset from 10055.
                // Removing WinningColor from 0 to 4 before picking makes the talk color differ
                // from it whenever the offset lies in that range.
                WinningColor = materialID - 10055;

                List<int> WinningColorList = new List<int>() { 0, 1, 2, 3, 4 };
                WinningColorList.Remove(WinningColor);

                WinningTalkColor = WinningColorList[Random.Range(0, WinningColorList.Count)];
                

                WinningTalkID = 1001 + materialID - 10055;
            }
               
                // This block makes login end on a turtle other than the winner: one reroll, then a
                // forced pick. For WinningNum 3 it picks 0 to 2, for 0 it picks 1 to 3, and
                // otherwise WinningNum - 1, so 2 gives 1. With WinningNum -1 the first test never
                // matches.
                if (login == WinningNum)
                {
                    //如果神龟死亡随机出的幸运
                    login = Random.Range(0, 4);
                    if (login == WinningNum)
                    {
                        if (WinningNum == 3)
                        {
                            login = Random.Range(0, 3);
                        }
                        else if (WinningNum == 0)
                        {
                            login = Random.Range(1, 4);
                        }
                        else
                        {
                            login = WinningNum - 1;
                        }
                    }
                }
                for (int i = 0; i < 4; i++)
                {
                    if (WinningNum == i)
                    {
                        gExplor.TurtlesList[i].Turtles_ColorIndex = WinningColor;
                        gExplor.TurtlesList[i].Turtles_TalkIndex = WinningTalkColor;
                        gExplor.TurtlesList[i].Turtles_ID = WinningTalkID;
                        gExplor.TurtlesList[i].Turtles_IsDead = false;
                    }
                    else
                    {
                        //设置随机颜色
                        int temcolor = Random.Range(0, csv.toraton_base_color.Length);
                        int talkcolor = Random.Range(0, csv.toraton_speak_color.Length);
                        gExplor.TurtlesList[i].Turtles_ColorIndex = temcolor;
                        gExplor.TurtlesList[i].Turtles_TalkIndex = talkcolor;
                        // Only the login turtle, and only while no earlier turtle has matched,
                        // gets its base color index set to its talk index. That gives a matching
                        // pair only if both color tables hold the same value at that index. A
                        // turtle that matches by chance before it sets the flag and stops this
                        // forcing.
                        if (login == i && !isDeadReleaseBeginTruth)
                        {
                            temcolor = talkcolor;
                            gExplor.TurtlesList[i].Turtles_ColorIndex = gExplor.TurtlesList[i].Turtles_TalkIndex;

                        }
                        int turtlesID;
                        // The match compares table values, not indices, and the base color index
                        // then selects from either the true or the false ID table.
                        if (csv.toraton_base_color[temcolor] == csv.toraton_speak_color[talkcolor])
                        {
                            //基色和发音颜色相同
                            isDeadReleaseBeginTruth = true;
                            turtlesID = csv.toraton_true_id[temcolor];
                        }
                        else
                        {
                            //基色和发音颜色不相同
                            turtlesID = csv.toraton_false_id[temcolor];
                        }
                        gExplor.TurtlesList[i].Turtles_ID = turtlesID;
                        gExplor.TurtlesList[i].Turtles_IsDead = false;
                    }
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    gExplor.TurtlesList.Add(new TurtlesInfo());
                }
            }
       

    }

   /// <summary>
    /// 初始化神坛召唤材料数量
   /// </summary>
   public static void  InitSummonMaterialNum()
   {

       ExplorationSchedule gExplor = PlayerData.Me.GetexplorationSchedule();

       // Each of the five positions starts at 1, and five increments are then spread randomly
       // among them. A position leaves the pool once it reaches MaxNum 3, so every count ends
       // between 1 and 3 and the total is always 10. Five positions can take two increments each,
       // so the pool never empties. For picks 2, 2, 4, 1, 4 the counts become 2, 3, 1, 3, 1.
       gExplor.SummonMaterial_1_num = 1;
       gExplor.SummonMaterial_2_num = 1;
       gExplor.SummonMaterial_3_num = 1;
       gExplor.SummonMaterial_4_num = 1;
       gExplor.SummonMaterial_5_num = 1;

       List<int> temPosition = new List<int>() { 1, 2, 3, 4, 5 };
       int MaxNum = 3;
       for (int i = 0; i < 5; i++)
       {
           int temIndex = temPosition[Random.Range(0, temPosition.Count)];
           if(temIndex==1)
           {
               gExplor.SummonMaterial_1_num += 1;
               if (gExplor.SummonMaterial_1_num >= MaxNum)
                   temPosition.Remove(1);
           } else if(temIndex==2)
           {
               gExplor.SummonMaterial_2_num += 1;
               if (gExplor.SummonMaterial_2_num >= MaxNum)
                   temPosition.Remove(2);
           } else if(temIndex==3)
           {
               gExplor.SummonMaterial_3_num += 1;
               if (gExplor.SummonMaterial_3_num >= MaxNum)
                   temPosition.Remove(3);
           } else if(temIndex==4)
           {
               gExplor.SummonMaterial_4_num += 1;
               if (gExplor.SummonMaterial_4_num >= MaxNum)
                   temPosition.Remove(4);
           } else if(temIndex==5)
           {
               gExplor.SummonMaterial_5_num += 1;
               if (gExplor.SummonMaterial_5_num >= MaxNum)
                   temPosition.Remove(5);
           }
       }
      
   }

}
