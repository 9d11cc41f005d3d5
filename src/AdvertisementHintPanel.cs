/*
 * Runs the player through a rewarded ad in up to three views: child "1" invites the player, child
 * "2" starts the ad SDK and animates waiting dots until a result or a 60-second timeout, and child
 * "3" (or "4" for repairs) shows the reward. Code outside the panel reaches the instance through
 * Me: UpdateRequestUI reports a failure, AdClose closes the panel, and InitRewardHintUI grants
 * rewards according to the Type of the shared AdvertisementInfo. Granted items are kept in
 * RewardInfoList as "type_id_num" strings, which the layout methods and icon clicks parse back.
 * Awake must run before Start, because Start uses the child transforms that Awake looks up.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;
using System.Collections.Generic;

public class AdvertisementHintPanel : MonoBehaviour
{
    private Transform HintUI = null;
    private Transform RequestUI = null;
    private Transform RewardHintUI = null;
    /// <summary>
    /// Each entry is "type_id_num", for example "2_1005_3", and the list index matches the 1-based
    /// slot name minus one. Entries are only ever appended in this class.
    /// </summary>
    private List<string> RewardInfoList = new List<string>();

    private AdvertisementInfo ThisAdvertisementInfo = null;
    /// <summary>
    /// Set in Awake, so Me is null until an instance has awoken, and the most recently awoken
    /// instance wins.
    /// </summary>
    private static AdvertisementHintPanel ms_me = null;
    /// <summary>
    /// True only while the waiting view is counting toward the timeout; UpdateRequestUI clears it,
    /// which stops the dot animation and the timeout.
    /// </summary>
    private bool IsWaitAds = false;
    /// <summary>
    /// Set by UpdateRequestUI so that a tap on the waiting background (OnClickWaitBG) can dismiss
    /// the panel after a failure.
    /// </summary>
    private bool IsError = false;
    /// <summary>
    /// Time of the last accepted ad click. Because it starts at 0, the first click is accepted once
    /// Time.time passes 0.5.
    /// </summary>
    private float ShowAdTime = 0;
    private float PointST = 0;
    private float WaitST = 0;
    /// <summary>
    /// Grows by one dot every half second, from empty up to "....." and then back to empty.
    /// </summary>
    private string PointDesc = string.Empty;

    public static AdvertisementHintPanel Me
    {
        get
        {
            return ms_me;
        }
    }

    void Awake()
    {
        ms_me = this;

        HintUI = transform.Find("1");
        RequestUI = transform.Find("2");
        RewardHintUI = transform.Find("3");
    }

    void Start()
    {
        ThisAdvertisementInfo = PlayerData.Me.GetAdvertisementInfo();

        InitHintUI();
        RequestUI.gameObject.SetActive(false);
        RewardHintUI.gameObject.SetActive(false);
        // Child "4" is the repair-result view, and only the 建筑修复 branch of InitRewardHintUI shows
        // it.
        transform.Find("4").gameObject.SetActive(false);

        HintUI.Find("Button").GetComponent<Button>().onClick.AddListener(OnClickViewAds);
        HintUI.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClose);
        RewardHintUI.Find("Button").GetComponent<Button>().onClick.AddListener(OnClose);
        transform.Find("4/Button").GetComponent<Button>().onClick.AddListener(OnClose);

        TimeSchedule.Me.SetIsTimeOut(true);
    }

    /// <summary>
    /// Grants and shows the reward for a finished ad, with the branch chosen by
    /// ThisAdvertisementInfo.Type. A Type that matches no branch only swaps the views. Every branch
    /// hides the waiting view, which is what stops AdClose from closing the panel afterwards.
    /// </summary>
    public void InitRewardHintUI()
    {
        HintUI.gameObject.SetActive(false);
        RequestUI.gameObject.SetActive(false);
        RewardHintUI.gameObject.SetActive(true);

        RewardHintUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1090);
        RewardHintUI.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        transform.Find("4/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        if (ThisAdvertisementInfo.Type == AdvertisementType.属性药剂) //属性药剂
        {
            // The drug reward row is looked up by AttribID. Only ids 1, 2 and 3 bump a per-drug
            // counter below; any other id still drops the item.
            advertisement_drug_reward Info = advertisement_drug_reward.Get(ThisAdvertisementInfo.AttribID);

            int type = Info.drop_item_type;
            int id = Info.drop_item_id;
            int num = Info.drop_item_quantity;

            DropModule.AddDropProp(type, id, num);
            RewardInfoList.Add(type + "_" + id + "_" + num);

            if (ThisAdvertisementInfo.AttribID == 1)
            {
                ThisAdvertisementInfo.GetHpDrugNum = ThisAdvertisementInfo.GetHpDrugNum + 1;
            }
            else if (ThisAdvertisementInfo.AttribID == 2)
            {
                ThisAdvertisementInfo.GetSpiritDrugNum = ThisAdvertisementInfo.GetSpiritDrugNum + 1;
            }
            else if (ThisAdvertisementInfo.AttribID == 3)
            {
                ThisAdvertisementInfo.GetFoodDrugNum = ThisAdvertisementInfo.GetFoodDrugNum + 1;
            }

            SetReward_1();
        }
        else if (ThisAdvertisementInfo.Type == AdvertisementType.猫头鹰) //猫头鹰
        {
            DropModule.AddDropProp(ThisAdvertisementInfo.RewardType, ThisAdvertisementInfo.RewardID, ThisAdvertisementInfo.RewardNum);
            RewardInfoList.Add(ThisAdvertisementInfo.RewardType + "_" + ThisAdvertisementInfo.RewardID + "_" + ThisAdvertisementInfo.RewardNum);

            ThisAdvertisementInfo.IsShowOwl = false;
            // The owl timer restarts at the current Beijing-time seconds and is stored as a
            // string; the empty-string concatenation performs the conversion.
            ThisAdvertisementInfo.OwlStartTime = string.Empty + TimeFormat.GetBeijingTimeTotalSeconds();

            SetReward_1();
        }
        else if (ThisAdvertisementInfo.Type == AdvertisementType.属性获取) //属性获取
        {
            // The row for the ad being rewarded is AttribAdTimes + 1. For example, after 19
            // completed ads this reads row 20.
            advertisement_attribute_up_drop Drop = advertisement_attribute_up_drop.Get(ThisAdvertisementInfo.AttribAdTimes + 1);

            for (int i = 0; i < Drop.drop_item_type.Length; i++)
            {
                int type = Drop.drop_item_type[i];
                int id = Drop.drop_item_id[i];
                int num = Drop.drop_item_quantity[i];

                DropModule.AddDropProp(type, id, num);
                RewardInfoList.Add(type + "_" + id + "_" + num);
            }

            // The increment has to come before SetReward_2, because InitOtherDrop reads row
            // AttribAdTimes and must land on the same row just granted.
            ThisAdvertisementInfo.AttribAdTimes++;

            // attribute_reward_1 holds [attribute id, amount]. An id of 0 means the row has no
            // attribute bonus, so only the items are shown.
            if (Drop.attribute_reward_1[0] != 0)
            {
                Hero.ChangeAttrib(Drop.attribute_reward_1[0], Drop.attribute_reward_1[1]);
                SetReward_2();
            }
            else
            {
                SetReward_1();
            }

            // Refreshes the progress panel if it is open, so its counter and bars reflect the new
            // AttribAdTimes.
            if (AttribAdsPanel.Me != null)
            {
                AttribAdsPanel.Me.Init();
            }
        }
        else if (ThisAdvertisementInfo.Type == AdvertisementType.建筑修复) //建筑修复
        {
            RewardHintUI.gameObject.SetActive(false);
            transform.Find("4").gameObject.SetActive(true);

            FunctionBuild funcBuild = BuildGenerate.GetFunctionBuild(ThisAdvertisementInfo.BuildID);
            // Durability is reset to the value GetBuildAbrasion returns for the building. Then the
            // repair panel, if it is open, is re-initialised with the updated building.
            funcBuild.Durable = BuildGenerate.GetBuildAbrasion(funcBuild.ID);
            transform.Find("4/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1090);
            transform.Find("4/Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1079);

            if (BuildRepairPanel.Me != null)
            {
                BuildRepairPanel.Me.Init(funcBuild);
            }
        }
        else if (ThisAdvertisementInfo.Type == AdvertisementType.任务攻略) //任务攻略
        {
            // The strategy panel opens only the first time a task id is rewarded, and ViewAdTaskID
            // remembers it. In both cases this panel closes right away and no reward view is
            // shown.
            if (!ThisAdvertisementInfo.ViewAdTaskID.Contains(ThisAdvertisementInfo.TaskID))
            {
                ThisAdvertisementInfo.ViewAdTaskID.Add(ThisAdvertisementInfo.TaskID);

                LoadPanel.AddPanel("TaskMethodPanel");
                TaskMethodPanel.Me.Init(ThisAdvertisementInfo.TaskID);
            }

            LoadPanel.ClosePanel(gameObject);
        }
    }

    /// <summary>
    /// Fills the Reward_1 slots, named "1", "2" and so on, from RewardInfoList and centres them 167
    /// units apart. StartPos is -83.5*(n-1); for example 3 entries give x = -167, 0 and 167. Each
    /// entry needs a matching child, or Find returns null. Slots beyond the count keep whatever
    /// state they already had.
    /// </summary>
    private void SetReward_1()
    {
        RewardHintUI.Find("Reward_1").gameObject.SetActive(true);
        RewardHintUI.Find("Reward_2").gameObject.SetActive(false);
        RewardHintUI.Find("Reward_3").gameObject.SetActive(false);

        Transform Trans = RewardHintUI.Find("Reward_1");
        Trans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(151);

        float StartPos = -83.5f * (RewardInfoList.Count - 1);
        for (int i = 0; i < RewardInfoList.Count; i++)
        {
            Transform CloneTrans = Trans.Find((i + 1) + string.Empty);
            CloneTrans.gameObject.SetActive(true);
            CloneTrans.localPosition = new Vector3(StartPos + 167 * i, CloneTrans.localPosition.y);

            string[] RewardInfo = RewardInfoList[i].Split('_');
            CloneTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(int.Parse(RewardInfo[0]), int.Parse(RewardInfo[1]));
            // The label is two fixed description texts followed by the quantity part of the entry.
            CloneTrans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100) + DescFormat.GetWorldStockDesc(45) + RewardInfo[2];
        }
    }

    /// <summary>
    /// Uses the same centred item layout as SetReward_1, but under Reward_2, and also shows
    /// Reward_3 for the attribute bonus.
    /// </summary>
    private void SetReward_2()
    {
        RewardHintUI.Find("Reward_1").gameObject.SetActive(false);
        RewardHintUI.Find("Reward_2").gameObject.SetActive(true);
        RewardHintUI.Find("Reward_3").gameObject.SetActive(true);

        Transform Trans = RewardHintUI.Find("Reward_2");
        Trans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(151);

        float StartPos = -83.5f * (RewardInfoList.Count - 1);
        for (int i = 0; i < RewardInfoList.Count; i++)
        {
            Transform CloneTrans = Trans.Find((i + 1) + string.Empty);
            CloneTrans.gameObject.SetActive(true);
            CloneTrans.localPosition = new Vector3(StartPos + 167 * i, CloneTrans.localPosition.y);

            string[] RewardInfo = RewardInfoList[i].Split('_');
            CloneTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(int.Parse(RewardInfo[0]), int.Parse(RewardInfo[1]));
            CloneTrans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100) + DescFormat.GetWorldStockDesc(45) + RewardInfo[2];
        }

        InitOtherDrop();
    }

    private void InitOtherDrop()
    {
        // Reads row AttribAdTimes, which after the increment in InitRewardHintUI is the row that
        // was just granted.
        advertisement_attribute_up_drop Drop = advertisement_attribute_up_drop.Get(ThisAdvertisementInfo.AttribAdTimes);

        Transform Trans = RewardHintUI.Find("Reward_3");
        Trans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1103);
        Trans.Find("1/Icon").GetComponent<Image>().sprite = LoadSprite.GetCommen("AttribIcon_" + Drop.attribute_reward_1[0]);
        // The amount comes first and the localised attribute name after it, with no separator.
        Trans.Find("1/Text").GetComponent<Text>().text = Drop.attribute_reward_1[1] + DescFormat.GetDesc(role_attribute_def.Get(Drop.attribute_reward_1[0]).attribute_name);
    }

    private void InitHintUI()
    {
        HintUI.gameObject.SetActive(true);
        RequestUI.gameObject.SetActive(false);
        RewardHintUI.gameObject.SetActive(false);

        HintUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(689);
        HintUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1075) + "\n" + DescFormat.GetWorldStockDesc(1076);
        HintUI.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1077);
    }

    /// <summary>
    /// Switches to the waiting view, resets the flags, and sets WaitST so the 60-second timeout
    /// counts from now. On Android, the platforms "TAPTAP", "3839" and "FNGAME" use Example and
    /// every other platform uses Android_AD; all non-Android platforms use Example.
    /// </summary>
    private void InitRequestUI()
    {
        IsWaitAds = true;
        IsError = false;
        WaitST = Time.time;

        RequestUI.gameObject.SetActive(true);
        RequestUI.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1108);

        if (Application.platform == RuntimePlatform.Android)
        {
            if (PlayerData.Me.GetPlatform() == "TAPTAP" || PlayerData.Me.GetPlatform() == "3839" || PlayerData.Me.GetPlatform() == "FNGAME")
            {
                Example.Me.ShowExpressRewardAd();
            }
            else
            {
                Android_AD.Me.ShowAd();
            }
        }
        else
        {
            Example.Me.ShowExpressRewardAd();
        }

        // Logs an analytics event whose name embeds the ad Type, for example 广告_猫头鹰_开始.
        TalkingDataMoudle.GameEventMonitor("广告_" + ThisAdvertisementInfo.Type + "_开始");
    }

    /// <summary>
    /// Called on failure and by the timeout. It replaces the hint with the message, stops the dots
    /// and the timeout, and makes a background tap close the panel.
    /// </summary>
    public void UpdateRequestUI(string message)
    {
        IsWaitAds = false;
        IsError = true;

        RequestUI.Find("Hint").GetComponent<Text>().text = message;
    }

    /// <summary>
    /// Closes only while the waiting view is active. Once InitRewardHintUI has switched to a reward
    /// view, a later close notice leaves the reward on screen.
    /// </summary>
    public void AdClose()
    {
        if (RequestUI.gameObject.activeSelf)
        {
            LoadPanel.ClosePanel(gameObject);
        }
    }

    /// <summary>
    /// With no network, the click only shows a floating hint. Otherwise clicks closer than 0.5 s to
    /// the last accepted one are ignored, so one ad is not requested twice.
    /// </summary>
    private void OnClickViewAds()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(498));
        }
        else if (Time.time - ShowAdTime > 0.5f)
        {
            ShowAdTime = Time.time;

            InitRequestUI();
        }
    }

    public void OnClickRewardIcon(GameObject btn)
    {
        // The button's GameObject name must be a number from 1 upward that matches the slot order
        // in RewardInfoList.
        int index = int.Parse(btn.name) - 1;

        LoadPanel.AddPanel("PropInfoPanel");
        string[] RewardInfo = RewardInfoList[index].Split('_');
        PropInfoPanel.Me.Init(int.Parse(RewardInfo[0]), int.Parse(RewardInfo[1]), int.Parse(RewardInfo[2]), false, null, null, false);
    }

    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    public void OnClickWaitBG()
    {
        if (IsError)
        {
            LoadPanel.ClosePanel(gameObject);
        }
    }

    /// <summary>
    /// Runs every frame but acts only while waiting. Every 0.5 s it redraws the hint with the
    /// current dots before advancing them, so the display cycles from 0 to 5 dots.
    /// </summary>
    private void UpdateWaitDesc()
    {
        if (RequestUI.gameObject.activeSelf && IsWaitAds)
        {
            if (Time.time - PointST > 0.5f)
            {
                RequestUI.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1108) + PointDesc;
                if (PointDesc == ".....")
                {
                    PointDesc = string.Empty;
                }
                else
                {
                    PointDesc += ".";
                }
                PointST = Time.time;
            }

            // After 60 s with no result, the wait ends as a failure with a fixed message, just as
            // an SDK error would.
            if (Time.time - WaitST > 60f)
            {
                UpdateRequestUI("连接超时");
            }
        }
    }

    void Update()
    {
        UpdateWaitDesc();
    }
}
