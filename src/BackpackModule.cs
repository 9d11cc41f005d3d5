/*
 * Reads and changes the player's inventory counts. Gold, pets, spar, artifacts and artifact
 * fragments are kept in their own stores. Every other type lives as entries in the backpack's
 * PropList. GetPropNum and DeleteProp route on Type in the same way, so a count read here matches
 * what a deletion removes. PutInBackpack decides through item_type_def.is_stack whether a new prop
 * merges into an existing entry or takes its own slot.
 */
using UnityEngine;
using System.Collections.Generic;
public class BackpackModule : MonoBehaviour
{
    //重置 神秘商店物品列表；
    public static void ResetFunctionShopList()
    {
        GameSystem GS = PlayerData.Me.GetGSystem();
        if (GS.LoginCallBack.ShopList != null&&GS.LoginCallBack.ShopList.Count > 0)
        {
            foreach (string ShopName in GS.LoginCallBack.ShopList.Keys)
            {
                // Shop keys are split on underscores, and a key needs more than three parts to be
                // processed. Parts 1 and 2 are parsed as the shop type and identifier, so
                // "a_3_7_b" gives type 3 and identifier 7; a non-numeric part makes int.Parse
                // throw.
                string[] ShopKV = ShopName.Split('_');
                if(ShopKV.Length>3)
                {
                    int shopType = int.Parse(ShopKV[1]);
                    int shopIden = int.Parse(ShopKV[2]);
                    // Calls PurchaseDrop only for shops that PurchaseDropModule reports as a first
                    // buy.
                    if (PurchaseDropModule.IsFirstBuyShop(shopType,shopIden))
                    {
                        PurchaseDropModule.PurchaseDrop(shopType, shopIden);
                    }
                }
               
            }
        
        }
    }
    //删除钻石数量
    public static void DeleteDiamond(int Num,DiamondBuyType type)
    {
        if (PlayerData.Me.IsOpenServiceSystem)
        {
            // With the service system on, the deduction is passed to
            // ServicesDataMethod.deleteGoods and the loading panel is shown; the local diamond
            // count is not changed here.
            LoadPanel.AddPanel("LoadingPanel");
            ServicesDataMethod.Me.deleteGoods("diamonds", Num, type);
        }
        else {
            GameProperty GP = PlayerData.Me.GetGProperty();
            GP.Diamond -= Num;
            // Local deduction clamps at zero, so deleting 50 from 30 leaves 0.
            if (GP.Diamond < 0) GP.Diamond = 0;
        }
    }

    //获取背包道具数量
    public static int GetPropNum(int Type,int ID)
    {
        Backpack backpackInfo = PlayerData.Me.GetbackpackInfo();
        int AllNum = 0;
        // Special types are read from their own stores and return 0 for a missing key. Only the
        // final branch reads PropList.
        if (Type == (int)Drop.Gold)
        {
            AllNum = PlayerData.Me.GetHero().Gold;
        }
        else if (Type == (int)Drop.Pet)
        {
            AllNum = PetData.GetPetIDNum(ID);
        }
        else if (Type == (int)Drop.Spar)
        {
            LostLandInfo thisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
            if (thisLostLandInfo.ExpendsDic.ContainsKey("" + ID))
            {
                AllNum = thisLostLandInfo.ExpendsDic["" + ID];
            }
            else
            {
                AllNum = 0;
            }
        }
        else if (Type == (int)Drop.ArtifactID)
        {
            LostLandInfo thisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
            if (PlayerData.Me.GetArtifactBag().ArtifactDic.ContainsKey("" + ID))
            {
                AllNum = PlayerData.Me.GetArtifactBag().ArtifactDic["" + ID].Num;
            }
            else
            {
                AllNum = 0;
            }
        }
        else if (Type == (int)Drop.ArtifactFragments)
        {
            LostLandInfo thisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
            if (PlayerData.Me.GetArtifactBag().ArtifactShardsDic.ContainsKey("" + ID))
            {
                AllNum = PlayerData.Me.GetArtifactBag().ArtifactShardsDic["" + ID];
            }
            else
            {
                AllNum = 0;
            }
        }
        else
        {

            // Adds up every matching entry, because one type and ID can occupy several PropList
            // entries when the type does not stack.
            for (int i = 0; i < backpackInfo.PropList.Count; i++)
            {
                if (backpackInfo.PropList[i].Type == Type && backpackInfo.PropList[i].ID == ID)
                {
                    AllNum += backpackInfo.PropList[i].Num;
                }
            }
        }


        
        return AllNum;
    }

    //重置道具数量
    public static void ResetPropNum(int Type, int ID,int Num)
    {
        Backpack backpackInfo = PlayerData.Me.GetbackpackInfo();
        for (int i = 0; i < backpackInfo.PropList.Count; i++)
        {
            if (backpackInfo.PropList[i].Type == Type && backpackInfo.PropList[i].ID == ID)
            {
                 // Removes every matching entry; the i-- keeps the loop from skipping the element
                 // that shifts into the removed index.
                 backpackInfo.PropList.RemoveAt(i);
                 i--;
            }
        }
        // Always adds one new entry with the given Num, even a zero Num, so after the call the
        // type and ID are held in a single entry.
        backpackInfo.PropList.Add(PropModule.CreatProp(Type, ID, Num));
    }

    //获取道具
    public static PropInfo GetProp(int Type, int ID)
    {
        Backpack backpackInfo = PlayerData.Me.GetbackpackInfo();
        int AllNum = 0;
        for (int i = 0; i < backpackInfo.PropList.Count; i++)
        {
            // Returns the first matching entry, or null when there is none. Other entries with the
            // same type and ID are not looked at.
            if (backpackInfo.PropList[i].Type == Type && backpackInfo.PropList[i].ID == ID)
            {
                return backpackInfo.PropList[i];
            }
        }
        return null;
    }

    //修正道具数量
    public static void ResetPropNum()
    {
        Backpack backpackInfo = PlayerData.Me.GetbackpackInfo();
        for (int i = 0; i < backpackInfo.PropList.Count; i++)
        {
            if (backpackInfo.PropList[i].Num < 0)
            {
                // Sets any negative count to 1, not to 0.
                backpackInfo.PropList[i].Num = 1;
            }
        }
    }
    //删除装备
    public static void DeleteEquip(int ID,int Num)
    {
        Backpack backpackInfo = PlayerData.Me.GetbackpackInfo();
        List<int> PIndex = new List<int>();
        for (int i = 0; i < backpackInfo.PropList.Count; i++)
        {
            // Collects the PropList indices of type-102 entries with this ID. Each such entry is
            // removed whole, without reading its Num.
            if (backpackInfo.PropList[i].Type == 102 && backpackInfo.PropList[i].ID == ID)
            {
                PIndex.Add(i);
            }
        }
        if (PIndex.Count > 0)
        {
            // Orders the collected indices by ascending Durable, so the lowest-durability entries
            // come first and are deleted.
            for (int i = 0; i < PIndex.Count; i++)
            {
                for (int j = i; j < PIndex.Count; j++)
                {
                    PropInfo PI1 = backpackInfo.PropList[PIndex[i]];
                    PropInfo PI2 = backpackInfo.PropList[PIndex[j]];
                    if (PI2.Durable < PI1.Durable)
                    {
                        int iTemp1 = PIndex[j];
                        PIndex[j] = PIndex[i];
                        PIndex[i] = iTemp1;
                    }
                }
            }
            List<PropInfo> DeleteList = new List<PropInfo>();
            // Takes the first Num sorted indices. The entries are gathered first and removed
            // afterwards, because removing during the scan would shift the stored indices.
            for (int i = 0; i < Num; i++)
            {
                DeleteList.Add(backpackInfo.PropList[PIndex[i]]);
            }
            for (int i = 0; i < DeleteList.Count; i++)
            {
                backpackInfo.PropList.Remove(DeleteList[i]);
            }
        }
    }
    //删除道具
    public static void DeleteProp(int Type,int ID,int Usenum = 1)
    {
       // Keeps the requested amount, because the PropList loop below reduces Usenum as it consumes
       // entries.
       int AllUsenum = Usenum;
       GameProperty GP = PlayerData.Me.GetGProperty();
       Backpack backpackInfo = PlayerData.Me.GetbackpackInfo();
       if (Type == (int)Drop.Gold)
       {
           //删除金币
           Hero.ChangeGold(-Usenum);
       }
       else if (Type == 102)
       {
           DeleteEquip(ID, Usenum);
       }
       else if (Type == (int)Drop.Pet)
       {
           //删除召宠券
           PetData.DeletePetIDNum(ID, Usenum);
       }
       else if (Type == 203)
       {
           // Type 203 changes the hero attribute ID by -Usenum and does nothing when ID is 0 or
           // less.
           if(ID > 0)
           Hero.ChangeAttrib(ID, -Usenum);
       }
       else if (Type == 404)
       {
           //删除头像框
           if (GP.HeadframeList.Contains(ID))
           {
               GP.HeadframeList.Remove(ID);
           }
       }
       else if (Type == (int)Drop.Spar)//废铜烂铁
       {
           LostLandInfo thisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
           if (thisLostLandInfo.ExpendsDic.ContainsKey("" + ID))
           {
               thisLostLandInfo.ExpendsDic["" + ID] -= Usenum;
               // An entry is removed only when it goes below zero, so an exact deduction leaves
               // the key in place with a value of 0. The artifact and fragment branches below
               // follow the same rule.
               if (thisLostLandInfo.ExpendsDic["" + ID] < 0)
               {
                   thisLostLandInfo.ExpendsDic.Remove("" + ID);
               }
           }
       }
       else if (Type == (int)Drop.ArtifactID)//道具-神器
       {
           LostLandInfo thisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
           ArtifactBag AB = PlayerData.Me.GetArtifactBag();
           if (AB.ArtifactDic.ContainsKey("" + ID))
           {
               AB.ArtifactDic["" + ID].Num -= Usenum;
               if (AB.ArtifactDic["" + ID].Num < 0)
               {
                   AB.ArtifactDic.Remove("" + ID);
               }
           }
       }
       else if (Type == (int)Drop.ArtifactFragments)//神器碎片数目
       {
           LostLandInfo thisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
           ArtifactBag AB = PlayerData.Me.GetArtifactBag();
           if (AB.ArtifactShardsDic.ContainsKey("" + ID))
           {
               AB.ArtifactShardsDic["" + ID] -= Usenum;
               if (AB.ArtifactShardsDic["" + ID] < 0)
               {
                   AB.ArtifactShardsDic.Remove("" + ID);
               }
           }
       }
       else
       {

           for (int i = 0; i < backpackInfo.PropList.Count; i++)
           {
               // Entries with a count of zero or less are skipped.
               if (backpackInfo.PropList[i].Type == Type && backpackInfo.PropList[i].ID == ID && backpackInfo.PropList[i].Num > 0)
               {
                   // An entry holding more than the amount still owed is decremented, and the loop
                   // stops. Otherwise the whole entry is consumed and the rest is taken from later
                   // entries. For example, entries of 3 and 5 with Usenum 4 remove the first entry
                   // and leave the second at 4.
                   if (backpackInfo.PropList[i].Num > Usenum)
                   {
                       backpackInfo.PropList[i].Num -= Usenum;
                       break;
                   }
                   else
                   {
                       Usenum -= backpackInfo.PropList[i].Num;
                       backpackInfo.PropList.RemoveAt(i);
                       i--;
                       if (Usenum <= 0)
                       {
                           break;
                       }
                   }
               }
           
           }
 
       }

       //VIP卡用完 
       if (Type == 505 && ID == 16002)
       {
           // Reports the whole consumption to the ranking list of world boss 1, as the PropList
           // loop above reduces Usenum by each slot it removes.
           ServicesDataMethod.Me.MatchConsume(CSV.Boss_of_World_def.Get(1).rank_list_id, AllUsenum);
       }

    }
    //删除背包指定位置的道具
    public static void DeletePropByIndex(int PropIndex, int Usenum)
    {
        Backpack backpackInfo = PlayerData.Me.GetbackpackInfo();
        // A count equal to or below Usenum removes the entry at this index, so the index must be
        // valid.
        if (backpackInfo.PropList[PropIndex].Num > Usenum)
        {
            backpackInfo.PropList[PropIndex].Num -= Usenum;
        }
        else
        {
            backpackInfo.PropList.RemoveAt(PropIndex);
        }
        // Sweeps out every entry whose count is exactly zero, wherever it sits in the list.
        for (int j = 0; j < backpackInfo.PropList.Count; j++)//整理背包数量
        {
            if (backpackInfo.PropList[j].Num == 0)
            {
                backpackInfo.PropList.RemoveAt(j);
                j--;
            }
        }
    }

    //放入背包
    public static void PutInBackpack(PropInfo p)
    {
        Backpack backpackInfo = PlayerData.Me.GetbackpackInfo();
        CSV.item_type_def TypeRow = CSV.item_type_def.Get(p.Type);
        // When the prop type has no item_type_def row, the prop is not added to the backpack.
        if (TypeRow != null)
        {
            int IsStack = TypeRow.is_stack;
            if (IsStack == 1)
            {
                bool IsStackNum = false;
                for (int i = 0; i < backpackInfo.PropList.Count; i++)
                {
                    if (backpackInfo.PropList[i].Type == p.Type && backpackInfo.PropList[i].ID == p.ID)
                    {
                        IsStackNum = true;
                        // The prop merges into the first matching entry; the sum from
                        // NumFormat.DataSum is cast back to int.
                        backpackInfo.PropList[i].Num = (int)NumFormat.DataSum(backpackInfo.PropList[i].Num, p.Num);
                        break;
                    }
                }
                // If no entry matches, a stackable prop still gets its own new entry.
                if (!IsStackNum)
                {
                    backpackInfo.PropList.Add(p);
                }
            }
            else
            {
                backpackInfo.PropList.Add(p);
            }
        }
    }
}
