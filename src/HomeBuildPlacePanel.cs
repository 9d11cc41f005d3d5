/*
 * Lets the player pick buildings or pets from a tabbed list and place them in the home, counting
 * placements that are still pending until the player confirms or cancels them. Awake caches the
 * singleton and child transforms, and Start positions the controls against the canvas edges and
 * wires the buttons. Opening the list resets it to tab 1 and rebuilds the tabs and items. Picking
 * an item stores PlaceBuildID and hands it to HomePanel. AddPlaceBuild records a pending
 * placement, and confirm, cancel and recovery clear those records. Each click handler does nothing
 * while an invasion is happening or ListenMouseClick refuses clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class HomeBuildPlacePanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and read through Me, so the most recently awoken panel is the one other code
    /// reaches.
    /// </summary>
    private static HomeBuildPlacePanel ms_me;

    //列表
    private Transform BuildListTrans;
    //分类列表
    private Transform BuildTipsTrans;
    private Transform ContentTrans;
    private Transform BuildItemTrans;
    
    //入侵信息
    private HomeInvasionInfo homeInvasionInfo;

    private Button RecoveryBtn;
    private Button PlaceBtn;
    private Button TruePlaceBtn;
    private Button CancelPlaceBtn;

    /// <summary>
    /// On tabs 1 to 4 this holds a building ID. On tab 5 it holds an index into the pet house list,
    /// because pet items are named by index.
    /// </summary>
    private int PlaceBuildID;
    /// <summary>
    /// Selected tab, 1 to 5. Tabs 1 to 4 match building_type and prop type 300 + ClickTipsID - 1,
    /// and tab 5 lists pets.
    /// </summary>
    private int ClickTipsID=1;
    //已经摆放建筑
    private Dictionary<int, int> PlaceBuildDic = new Dictionary<int, int>();
    /// <summary>
    /// Indices of pets placed but not yet confirmed, left out of the tab 5 list.
    /// </summary>
    private List<int> PlacePetIndex = new List<int>();

    #region 属性
    public static HomeBuildPlacePanel Me
    {
        get
        {
            return HomeBuildPlacePanel.ms_me;
        }

    }
    #endregion

    #region Unity回调
    void Awake()
    {
        ms_me = this;
        // Cached once here; every click handler checks its InvasionIsHappen flag before acting.
        homeInvasionInfo = PlayerData.Me.GethomeInvasion();

        BuildListTrans = transform.Find("1/BuildList");
        BuildTipsTrans = BuildListTrans.Find("Tips");
        ContentTrans = BuildListTrans.Find("Scroll View/Viewport/Content");
        BuildItemTrans = BuildListTrans.Find("BuildItem");
        RecoveryBtn = BuildListTrans.Find("Recovery").GetComponent<Button>();

        PlaceBtn = transform.Find("1/Image").GetComponent<Button>();
        TruePlaceBtn = transform.Find("1/True").GetComponent<Button>();
        CancelPlaceBtn = transform.Find("1/Cancel").GetComponent<Button>();

    }
    void Start()
    {
        // localPosition is measured from the canvas centre, so half the canvas size reaches an
        // edge.
        float x = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        float y = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        float QuanMianPingAdjust = 0;
        float LiuHaiPingAdjust = 0;
        // The listed device models and the notice flag each add 50 units of inset so controls stay
        // clear of the screen edges.
        if (SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6") || SystemInfo.deviceModel.Contains("iPhone11") || SystemInfo.deviceModel.Contains("iPhone12"))
        {
            QuanMianPingAdjust = 50;
        }
        if (PlayerData.Me.GetGSystem().IsHasNotic)
        {
            LiuHaiPingAdjust = 50;
        }
        // Worked example: canvas width 1920 with no inset gives x = -960 + 512 = -448, which is
        // 512 units in from the left edge.
        transform.Find("1").localPosition = new Vector3(-x / 2f + (512+ QuanMianPingAdjust+ LiuHaiPingAdjust), -y / 2f + 471);
        TruePlaceBtn.transform.localPosition = new Vector3(x / 2f - (112 + QuanMianPingAdjust), y / 2f - 205);
        CancelPlaceBtn.transform.localPosition = new Vector3(x / 2f - (112 + QuanMianPingAdjust), y / 2f - 283);

        // Confirm and cancel stay hidden until an item is selected or recovery is opened.
        TruePlaceBtn.gameObject.SetActive(false);
        CancelPlaceBtn.gameObject.SetActive(false);


        PlaceBtn.onClick.AddListener(OnClickPlace);
        TruePlaceBtn.onClick.AddListener(OnClickTrue);
        CancelPlaceBtn.onClick.AddListener(OnClickCancel);
        RecoveryBtn.onClick.AddListener(OnClickRecovery);

        

    }

    #endregion
    #region 界面初始化
    /// <summary>
    /// Run when the list is opened, so labels and items reflect current data each time.
    /// </summary>
    private void Init()
    {
        InitTips();
        InitBuildList();
    }

    //建筑分类标签
    public void InitTips()
    {
        // Tab labels come from prop type descriptions. Types 300 to 303 match the prop type
        // GetBuilNum reads for tabs 1 to 4, and tab 5 uses type 103.
        BuildTipsTrans.Find("1/Text").GetComponent<Text>().text = PropModule.GetPropTypeDesc(300);
        BuildTipsTrans.Find("2/Text").GetComponent<Text>().text = PropModule.GetPropTypeDesc(301);
        BuildTipsTrans.Find("3/Text").GetComponent<Text>().text = PropModule.GetPropTypeDesc(302);
        BuildTipsTrans.Find("4/Text").GetComponent<Text>().text = PropModule.GetPropTypeDesc(303);
        BuildTipsTrans.Find("5/Text").GetComponent<Text>().text = PropModule.GetPropTypeDesc(103);

        InitTipsBG();
        RecoveryBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(228);
        TruePlaceBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        CancelPlaceBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }
    //分类标签的背景
    private void InitTipsBG()
    {
        // Tab children are named "1" to "5"; only the selected one gets the highlighted sprite.
        for (int i = 1; i <= 5; i++)
        {
            if (i == ClickTipsID)
            {
                BuildTipsTrans.Find("" + i).GetComponent<Image>().sprite= LoadSprite.GetCommen("BuildTips_2");
            }
            else
            {
                BuildTipsTrans.Find("" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("BuildTips_1");
            }
        }
    }
    //建筑列表
    public void InitBuildList()
    {
        // Removes every existing item, so each rebuild recreates the list from scratch.
        DeleteNoUsePanel.DeleteChild(ContentTrans, "");
        if (ClickTipsID==5)
        {
            List<Pet> pet = PlayerData.Me.GetPetHouse();
            for (int i = 0; i < pet.Count; i++)
            {
                // Skips pets whose definition type is 1 and pets already pending placement. Items
                // keep their original pet house index even when earlier pets are skipped.
                if (CSV.pet_def.Get(pet[i].ID).type!=1)
                {
                    if (!PlacePetIndex.Contains(i))
                    {
                        ClonePetItem(i);
                    }
                }
            }

        }
        else
        {
            // Scans the whole building table for entries flagged for home display whose
            // building_type equals the selected tab; the order follows the table's enumeration.
            foreach (KeyValuePair<int, CSV.building_def> pair in CSV.building_def.ms_table)
            {
                if (pair.Value.home_is_disp == 1)
                {
                    if (pair.Value.building_type == ClickTipsID)
                    {
                        CloneBuildItem(pair.Value.id);
                    }
                }
            }
        }
    }

    private void CloneBuildItem(int BuildID)
    {
        CSV.building_def def = CSV.building_def.Get(BuildID);
        // The clone is named by BuildID so OnClickBuildItem can parse the ID back and later find
        // the item again to un-highlight it.
        Transform A = Instantiate(BuildItemTrans);
        A.gameObject.SetActive(true);
        A.SetParent(ContentTrans);
        A.localScale = Vector3.one;
        A.name = "" + BuildID;
        // Remaining count equals the backpack count minus pending placements. At 0 the Image child
        // is hidden; that child is the object OnClickBuildItem receives and highlights.
        int num = GetBuilNum(BuildID);
        A.Find("Num").GetComponent<Text>().text = "" + num;
        if (num==0)
        {
            A.Find("Image").gameObject.SetActive(false);
        }
        else
        {
            // Re-applies the selected highlight, because rebuilding the list would otherwise lose
            // it.
            if (BuildID == PlaceBuildID)
            {
                A.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("BuildBG_2");
            }
            else
            {
                A.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("BuildBG_1");
            }
        }
       A.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(def.building_name);
        A.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetBuildIcon("" + def.res_id);
    }

    /// <summary>
    /// Pet items are named by pet house index, always show a count of 1, and keep the template's
    /// background sprite.
    /// </summary>
    private void ClonePetItem(int PetIndex)
    {
        List<Pet> pet =PlayerData.Me.GetPetHouse();
        int ID = pet[PetIndex].ID;
        CSV.pet_def def = CSV.pet_def.Get(ID);
        Transform A = Instantiate(BuildItemTrans);
        A.gameObject.SetActive(true);
        A.SetParent(ContentTrans);
        A.localScale = Vector3.one;
        A.name = "" + PetIndex;

        A.Find("Num").GetComponent<Text>().text ="1";
         A.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(def.pet_name);
        A.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetUnitIcon("" + def.res_id);
    }
    #endregion
    /// <summary>
    /// 添加已经摆放的建筑
    /// </summary>
    public void AddPlaceBuild()
    {
        // On tab 5 PlaceBuildID is a pet index, so the pet drops out of the list. Otherwise the
        // building's pending count rises: placing 2200 twice gives a stored count of 2.
        if (ClickTipsID==5)
        {
            PlacePetIndex.Add(PlaceBuildID);
        }
        else
        {
            if (PlaceBuildDic.ContainsKey(PlaceBuildID))
            {
                PlaceBuildDic[PlaceBuildID]++;
            }
            else
            {
                PlaceBuildDic[PlaceBuildID] = 1;
            }
        }
        // Rebuild so the new counts and removed pets show at once.
        InitBuildList();
    }
    /// <summary>
    /// 获得摆放的物品的个数
    /// </summary>
    /// <param name="BuildID"></param>
    /// <returns></returns>
    public int GetBuilNum(int BuildID)
    {
        int i = 0;
        if (PlaceBuildDic.ContainsKey(BuildID))
        {
            i = PlaceBuildDic[BuildID];
        }
       // Worked example: tab 3 reads prop type 302; with 5 in the backpack and 2 pending the
       // result is 3. The type comes from the current tab, so the result matches only buildings
       // listed on it.
       return BackpackModule.GetPropNum(300 + ClickTipsID - 1, BuildID) - i;
    }


    #region 点击处理
    //摆放
    private void OnClickPlace()
    {
        if (!ListenMouseClick.Me.GetButtonIsCanClick())
        {
            return;
        }
        if (homeInvasionInfo.InvasionIsHappen)
        {
            return;
        }
        // The place button toggles the list, and opening always starts from tab 1.
        if (BuildListTrans.gameObject.activeSelf)
        {
            BuildListTrans.gameObject.SetActive(false);
        }
        else
        {
            ClickTipsID = 1;
            BuildListTrans.gameObject.SetActive(true);
            Init();
        }
    }
    //关闭按钮
    public void CloseBtn()
    {
        BuildListTrans.gameObject.SetActive(false);
    }


    public void OnClickTips(GameObject btn)
    {
        if (!ListenMouseClick.Me.GetButtonIsCanClick())
        {
            return;
        }
        if (homeInvasionInfo.InvasionIsHappen)
        {
            return;
        }
        // Tab buttons must be named by their number, 1 to 5, or int.Parse throws.
        ClickTipsID = int.Parse(btn.name);
        InitTipsBG();
        InitBuildList();
    }

    //点击建筑
    public void OnClickBuildItem(GameObject btn)
    {
        if (!ListenMouseClick.Me.GetButtonIsCanClick())
        {
            return;
        }
        if (homeInvasionInfo.InvasionIsHappen)
        {
            return;
        }
        // Un-highlights the previous selection if it is in the current list; after a tab switch it
        // may not be.
        if (ContentTrans.Find(""+PlaceBuildID)!=null)
        {
            ContentTrans.Find("" + PlaceBuildID+"/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("BuildBG_1");
        }
        // The item's name gives the building ID or pet index set in CloneBuildItem or
        // ClonePetItem.
        PlaceBuildID = int.Parse(btn.transform.parent.name);
        btn.transform.GetComponent<Image>().sprite = LoadSprite.GetCommen("BuildBG_2");
        // Passes the tab as well, so HomePanel can tell a pet index from a building ID.
        HomePanel.Me.OpenOperationModel(ClickTipsID,PlaceBuildID);
        TruePlaceBtn.gameObject.SetActive(true);
        CancelPlaceBtn.gameObject.SetActive(true);
        // While an item is being placed, UI time runs at game_para 13's value. Confirm and cancel
        // set it back to 1; recovery sets the same value.
        TimeSchedule.Me.SetUITimeSpeedPara(CSV.game_para.Get(13).para);
    }

   private void OnClickTrue()
    {
        if (!ListenMouseClick.Me.GetButtonIsCanClick())
        {
            return;
        }
        if (homeInvasionInfo.InvasionIsHappen)
        {
            return;
        }
        // After HomePanel commits, the pending records are cleared, so counts are again read
        // straight from the backpack.
        HomePanel.Me.TruePlace();
        TruePlaceBtn.gameObject.SetActive(false);
        CancelPlaceBtn.gameObject.SetActive(false);
        PlacePetIndex.Clear();
        PlaceBuildDic.Clear();
        InitBuildList();
        // When the guide panel is loaded at guide step 111, the invasion is started from the
        // coroutine below.
        if (LoadPanel.GetPanelTrans("GuidePanel")&& PlayerData.Me.GetexplorationSchedule().GuideID == 111)
        {
            StartCoroutine(wait());
        }
        TimeSchedule.Me.SetUITimeSpeedPara(1);

    }
    IEnumerator wait()
    {
        // Defers the rest to a later frame instead of running it inside the click.
        yield return new WaitForSeconds(0);
        FunctionBuild functionBuild = BuildGenerate.GetFunctionBuildByType(7);

        // The type 7 function building's Durable is set from its attribute 1 before the invasion
        // opens.
        functionBuild.Durable = (int)BuildGenerate.GetBuildAttrib(functionBuild, 1);
        BuildGenerate.RetSetBuidAttrib(functionBuild);
        HomeInvasionInfo InvasionInfo = PlayerData.Me.GethomeInvasion();
        WorldBaseInfo World = PlayerData.Me.GetWorldInfo();
        HomePanel.Me.OpenInvasion();
        // Start time is stored as a string of world time; HomeFunctionPanel parses it back to
        // count down. Setting InvasionIsHappen then blocks every handler in this panel.
        InvasionInfo.HappenTime = "" + World.TheWorldTimeLong;
        InvasionInfo.InvasionIsHappen = true;
    }

    private void OnClickCancel()
    {
        if (!ListenMouseClick.Me.GetButtonIsCanClick())
        {
            return;
        }
        if (homeInvasionInfo.InvasionIsHappen)
        {
            return;
        }
        // Mirrors confirm, but HomePanel discards the pending placements instead of committing
        // them.
        HomePanel.Me.CancelPlace();
        TruePlaceBtn.gameObject.SetActive(false);
        CancelPlaceBtn.gameObject.SetActive(false);
        PlacePetIndex.Clear();
        PlaceBuildDic.Clear();
        InitBuildList();
        TimeSchedule.Me.SetUITimeSpeedPara(1);

    }
    private void OnClickRecovery()
    {
        if (!ListenMouseClick.Me.GetButtonIsCanClick())
        {
            return;
        }
        if (homeInvasionInfo.InvasionIsHappen)
        {
            return;
        }
        // Recovery shows only the confirm button, so it can be confirmed but not cancelled here.
        TruePlaceBtn.gameObject.SetActive(true);
        CancelPlaceBtn.gameObject.SetActive(false);
        HomePanel.Me.OpenRecoveryModel();
        PlacePetIndex.Clear();
        PlaceBuildDic.Clear();
        InitBuildList();
        TimeSchedule.Me.SetUITimeSpeedPara(CSV.game_para.Get(13).para);
    }
    #endregion
    #region guide
    /// <summary>
    /// Returns the world position of the control a guide step points at, or an off-screen point
    /// when there is no target.
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        Transform TargetTrans = null;
        if (GuideID==106)
        {
            if (PlaceBtn != null)
            {
                TargetTrans = PlaceBtn.transform;
            }
        }
        else if (GuideID == 107)
        {
            TargetTrans = BuildTipsTrans.Find("3");
        }
        else if (GuideID == 108)
        {
            // This item exists only while its tab is showing and it is on the list.
            TargetTrans = ContentTrans.Find("2200");
        }
        else if (GuideID == 110)
        {
            if (TruePlaceBtn != null)
            {
                TargetTrans = TruePlaceBtn.transform;
            }
        }


        if (TargetTrans!=null)
        {
            return TargetTrans.position;
        }
        else
        {
          return new Vector3(-20000, -1000);
        }
    }
    #endregion

    void Update()
    {
       
    }
}
