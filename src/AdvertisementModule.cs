/*
 * Manages a rewarded-advertisement feature held in the player's AdvertisementInfo. UpdateOwl opens
 * a timed owl offer of three items drawn from config tables, and GetResidualsTime reports how long
 * that offer has left. Both measure elapsed time the same way: RealTime plus the seconds played
 * since IntoGameTime, minus the stored OwlStartTime. UpdateGetDrugNum clears the daily drug-claim
 * counters. The other two methods grant a one-time chapter 2 attribute bonus and log a finished
 * advertisement event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CSV;
using MyUIControl;
using UnityEngine.UI;
using TalkingDataAPI;

public class AdvertisementModule : MonoBehaviour
{
	
	/// <summary>
	/// Opens the offer only while it is not already shown and once more than display_time hours
	/// have passed since OwlStartTime. For example, display_time 2 needs more than 7200 seconds.
	/// </summary>
	public static void UpdateOwl ()
	{
		TimeSystem timeSys = PlayerData.Me.GetTimeSystem ();
		AdvertisementInfo advertisement = PlayerData.Me.GetAdvertisementInfo ();

		advertisement_owl_def owlData = advertisement_owl_def.Get (1);

		if (!advertisement.IsShowOwl && (timeSys.RealTime + (Time.time - timeSys.IntoGameTime) - double.Parse (advertisement.OwlStartTime) > owlData.display_time * 3600)) {
			advertisement.IsShowOwl = true;
			
			advertisement.OwlBagList.Clear ();
			
			List<int> shopIDList = new List<int> ();
			
			// Each of the three slots rolls 0 to 9999 and takes the shop type whose half-open
			// range [min, max) holds the roll. For example, ranges [0,5000) and [5000,10000) turn
			// a roll of 7321 into type 2.
			for (int i=0; i<3; i++) {
				int randValue = UnityEngine.Random.Range (0, 10000);
				
				for (int j=0; j<owlData.type_min_rand_pos.Length; j++) {
					if (randValue >= owlData.type_min_rand_pos [j] && randValue < owlData.type_max_rand_pos [j]) {
						shopIDList.Add (j + 1);
						
						Debug.Log ("ShopType_" + (i + 1) + ":" + (j + 1));
						break;
					}
				}
			}
			
			// Pools are built only for the rolled types, so the drop table scan below collects
			// just the item ids that can be drawn.
			Dictionary<int,List<int>> shopDict = new Dictionary<int, List<int>> ();
			
			for (int i=0; i<shopIDList.Count; i++) {
				int shopType = shopIDList [i];
				
				if (!shopDict.ContainsKey (shopType)) {
					shopDict [shopType] = new List<int> ();
				}
				
				
			}
			
			foreach (KeyValuePair<int, CSV.advertisement_owl_drop> pair in advertisement_owl_drop.ms_table) {
				int shopType = pair.Value.type;
				
				if (shopDict.ContainsKey (shopType)) {
					shopDict [shopType].Add (pair.Value.id);
				}
			}
			
			// Items are drawn without replacement, so two slots that share a type get different
			// ids while the pool still has entries.
			for (int i=0; i<3; i++) {
				int shopType = shopIDList [i];
				int shopIndex = UnityEngine.Random.Range (0, shopDict [shopType].Count);
				advertisement.OwlBagList.Add (shopDict [shopType] [shopIndex]);
				
				Debug.Log ("ShopID_" + (i + 1) + ":" + shopDict [shopType] [shopIndex]);
				
				shopDict [shopType].RemoveAt (shopIndex);
			}
		}
	}
	
	public static void UpdateGetDrugNum ()
	{
		AdvertisementInfo advertisement = PlayerData.Me.GetAdvertisementInfo ();
		int nowTime = TimeFormat.GetNowBeijingDayTime ();
		
		// The counters reset once per new value of the Beijing day, and repeat calls on the same
		// day change nothing.
		if (advertisement.UpdateDrugNumDay < nowTime) {
			advertisement.UpdateDrugNumDay = nowTime;
			advertisement.GetHpDrugNum = 0;
			advertisement.GetSpiritDrugNum = 0;
			advertisement.GetFoodDrugNum = 0;
		}
	}
	
	/// <summary>
	/// Returns the seconds left, and the value goes negative after the offer expires. For example,
	/// display_time 1 with 1000 seconds elapsed gives 2600.
	/// </summary>
	public static double GetResidualsTime ()
	{
		TimeSystem timeSys = PlayerData.Me.GetTimeSystem ();
		AdvertisementInfo advertisement = PlayerData.Me.GetAdvertisementInfo ();
		
		advertisement_owl_def owlData = advertisement_owl_def.Get (1);
		
		return owlData.display_time * 3600 - (timeSys.RealTime + (Time.time - timeSys.IntoGameTime) - double.Parse (advertisement.OwlStartTime));
	}
	
	//属性返点
	public static void HandOutChapter2AttribReward ()
	{
		AdvertisementInfo advertisement = PlayerData.Me.GetAdvertisementInfo ();
		HeroInfo hero = PlayerData.Me.GetHero ();
		
		// Setting FinishChapterAD to 2 makes the last condition false afterwards, so the bonus is
		// paid at most once. The type and quantity arrays are read at the same index as pairs.
		if (advertisement.AttribAdTimes >= 100 && hero.NowOpenChapterID == 2 && advertisement.FinishChapterAD < hero.NowOpenChapterID) {
			advertisement.FinishChapterAD = 2;
			
			CSV.advertisement_attribute_up_def chapter2Data = advertisement_attribute_up_def.Get (1);
			
			for (int i=0; i< chapter2Data.attribute_reward_2_type.Length; i++) {
				Hero.ChangeAttrib (chapter2Data.attribute_reward_2_type [i], chapter2Data.attribute_reward_2_quantity [i]);
			}
		}
	}

	public static void HandOutReward ()
	{
		// The reward UI is set up first, and then the event name built from advertisement.Type is
		// sent to TalkingData.
		AdvertisementHintPanel.Me.InitRewardHintUI ();
		
		AdvertisementInfo advertisement = PlayerData.Me.GetAdvertisementInfo ();
		TalkingDataMoudle.GameEventMonitor ("广告_" + advertisement.Type + "_完成");
	}
	
}
