/*基地升级ui脚本*/
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuildLvUpPanel : MonoBehaviour
{

    #region 定义
    /// <summary>
    /// Set in Awake so that other code can reach the open panel through Me, for example to call
    /// AddDropHintText.
    /// </summary>
    static BuildLvUpPanel me;
    Transform DropStringItem;

    Text TitleText;
    Button RetBtn;
    Transform BuildTrans;
    Transform BaseBuildTrans;
    /// <summary>
    /// Keys are building ids stored as strings, such as "100"; a key being present means the
    /// building is unlocked.
    /// </summary>
    Dictionary<string, OutputBuildInfo> OutputBuildDic = new Dictionary<string, OutputBuildInfo>();
    StrengthenAttrib ThisStrengthenAttrib;
    WorldBaseInfo WInfo;

    public static BuildLvUpPanel Me
    {
        get
        {
            return me;
        }
    }

    #endregion
    #region 默认方法
    void Awake()
    {
        me = this;
    }
    void Start()
    {
        TitleText = transform.Find("Title").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        BuildTrans = transform.Find("Build");
        BaseBuildTrans = transform.Find("BaseBuild");
        DropStringItem= transform.Find("DropString");
        RetBtn.onClick.AddListener(OnClose);
        RetBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1057);
        Init();
    }

    void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(814);
        // The base level comes from the StrengthenAttrib of type 达克进度 at index 1.
        ThisStrengthenAttrib = StrengthenMoudle.GetStrengthenAttrib((int)StrengthenModuleStateType.达克进度, 1);
        OutputBuildDic = PlayerData.Me.GetGStrengthen().OutputBuildInfoDic;
        WInfo = PlayerData.Me.GetWorldInfo();
        InitBaseBuild();
        InitOutputBuild();
    }
    void InitBaseBuild()
    {
        BaseBuildTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(786);
        BaseBuildTrans.Find("Lv").GetComponent<Text>().text = "Lv：" + ThisStrengthenAttrib.AdvancedLv;
        // Below level 7 the icon shows the next level's art, so level 3 uses "Home_4"; from level
        // 7 on it shows "Home_" plus the current level.
        if (ThisStrengthenAttrib.AdvancedLv < 7)
        {
            BaseBuildTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetHomeNurturesPanel("Home_" + (ThisStrengthenAttrib.AdvancedLv + 1));
        }
        else
        {
            BaseBuildTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetHomeNurturesPanel("Home_" + ThisStrengthenAttrib.AdvancedLv);
        }
    }

    /// <summary>
    /// Gives fixed label offsets for unlocked buildings 100 to 106; any other id leaves the label
    /// where it was.
    /// </summary>
    void SetNamePosition(int buildid)
    {
        if(buildid==100)
        {
            BuildTrans.Find("" + buildid + "/Image").localPosition=new Vector3(0, -55.9f);
            return;
        }
        if (buildid == 101)
        {
            BuildTrans.Find("" + buildid + "/Image").localPosition = new Vector3(-19.4f, -93.7f);
            return;
        }
        if (buildid == 102)
        {
            BuildTrans.Find("" + buildid + "/Image").localPosition = new Vector3(128, -73);
            return;
        }
        if (buildid == 103)
        {
            BuildTrans.Find("" + buildid + "/Image").localPosition = new Vector3(107.6f, -7);
            return;
        }
        if (buildid == 104)
        {
            BuildTrans.Find("" + buildid + "/Image").localPosition = new Vector3(0,-104);
            return;
        }
        if (buildid == 105)
        {
            BuildTrans.Find("" + buildid + "/Image").localPosition = new Vector3(94, -40.7f);
            return;
        }
        if (buildid == 106)
        {
            BuildTrans.Find("" + buildid + "/Image").localPosition = new Vector3(0, -70.8f);
            return;
        }
    }

    void InitOutputBuild()
    {
        foreach (var item in CSV.home_strengthen_function_def.ms_table)
        {
            if (OutputBuildDic.ContainsKey(""+item.Value.id))
            {
                // Unlocked buildings use the "_1" sprite and a fixed label offset, while locked
                // ones use "_0".
                Sprite tempSprite= LoadSprite.GetHomeNurturesPanel("" + item.Value.id + "_1");
                BuildTrans.Find(""+item.Value.id+"/Icon").GetComponent<Image>().sprite = tempSprite;
                BuildTrans.Find("" + item.Value.id + "/Icon").GetComponent<Image>().SetNativeSize();//设置大小
                SetNamePosition(item.Value.id);
            }
            else
            {
                Sprite tempSprite = LoadSprite.GetHomeNurturesPanel("" + item.Value.id + "_0");
                BuildTrans.Find("" + item.Value.id + "/Icon").GetComponent<Image>().sprite = tempSprite;
                BuildTrans.Find("" + item.Value.id + "/Icon").GetComponent<Image>().SetNativeSize();//设置大小
                // A locked building's label sits half the sprite height plus 15 below its centre;
                // a sprite 100 high puts it at y = -65.
                BuildTrans.Find("" + item.Value.id + "/Image").localPosition = new Vector3(0, -tempSprite.textureRect.height/2-15);
            }
            BuildTrans.Find("" + item.Value.id + "/Image").Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(item.Value.name);
        }
        UpdateOutputBuild();
    }

    void UpdateOutputBuild()
    {
        // Only ids 100 to 106 get a bar, and a child named after each id must exist under Build.
        for(int i = 100; i <= 106; i++)
        {
            if (OutputBuildDic.ContainsKey("" + i))
            {
                CSV.home_strengthen_function_def def = CSV.home_strengthen_function_def.Get(OutputBuildDic["" + i].ID);
                // The fill is the world time passed since the last collection divided by the
                // produce time for the building's level, scaled by TimeSpeed; 300 passed with a
                // produce time of 100 and TimeSpeed 6 gives 0.5. Image.fillAmount clamps the value
                // to 0–1.
                BuildTrans.Find("" + i + "/Image").Find("Slider/Image").GetComponent<Image>().fillAmount = 
                    ((WInfo.TheWorldTimeLong - long.Parse(OutputBuildDic["" + i].LastGetTime)) * 1.0f) 
                    / (def.produce_time[OutputBuildDic["" + i].Lv]* WInfo.TimeSpeed);
            }
            else
            {
                BuildTrans.Find("" + i + "/Image").Find("Slider/Image").GetComponent<Image>().fillAmount = 0;
            }
        }
       
    }
    void OnClose()
    {
        LoadPanel.ClosePanel(name);
    }

    public void OnClickBaseBuild()
    {
        LoadPanel.AddPanel("HomeNurturesPanel");
        LoadPanel.ClosePanel(name);
    }

    public void OnClickBuildTrans(GameObject btn)
    {
        // The clicked object's parent is named after the building id, and that name is parsed
        // here.
        int id = int.Parse(btn.transform.parent.name);
        if (OutputBuildDic.ContainsKey(""+id))
        {
            LoadPanel.AddPanel("OutputBuildPanel");
            OutputBuildPanel.Me.Init(id);
        }
        else
        {
            // A locked building shows its unlock condition as a hint instead of opening the output
            // panel.
            GameHintPanel.Me.InitSuspension(DescFormat.GetDesc(CSV.home_strengthen_function_def.Get(id).unlock_condition_desc));
        }
    }

    public void AddDropHintText(Dictionary<int, List<string> > Dropinfo)
    {
        foreach (var ID in Dropinfo.Keys)
        {

            // Lines start higher the more there are and step down by 20; two lines go at y = 80
            // and y = 60.
            int y = 40+20 * Dropinfo[ID].Count;
            for (int i = 0; i < Dropinfo[ID].Count; i++)
            {
                // Each line is a copy of the DropString template, activated and placed under that
                // building's child.
                Transform copy = Instantiate(DropStringItem);
                copy.gameObject.SetActive(true);
                copy.SetParent(BuildTrans.Find("" + ID));
                copy.localScale = Vector2.one;
                copy.localPosition = new Vector3(0,y- 20 * i);
                copy.GetComponent<Text>().text = Dropinfo[ID][i];
                copy.gameObject.AddComponent<ActionDamageMove>();
            }

        }
    }



    void Update()
    {
        // The bars are refreshed every frame, so the panel keeps showing world time as it passes.
        UpdateOutputBuild();
    }
    #endregion
}
