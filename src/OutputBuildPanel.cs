/*
 * Shows a producing building's detail panel. Init looks up or creates the building's saved output
 * record, reads its definition row, and fills the title, the top description block and the bottom
 * output block. Update calls InitDown every frame, so the progress bar and stored amounts follow
 * the world clock. The close and return buttons both close the panel through LoadPanel, and the
 * get button moves stored output into the backpack. Awake caches the world info that Init and
 * InitDown read, so Init has to run after Awake and before the first Update.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using CSV;

public class OutputBuildPanel : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake; Me returns whichever instance awoke last.
    /// </summary>
    static OutputBuildPanel ms_me;
    Text TitleText;

    Transform TopTrans;
    Transform DownTrans;

    Button RetBtn;
    Button GetBtn;
    Button FalseBtn;

    /// <summary>
    /// Record for the building currently shown, taken from the player's OutputBuildInfoDic in Init
    /// and read by InitTop, InitDown and OnClickGetBtn.
    /// </summary>
    OutputBuildInfo ThisOutBuildInfo;
    WorldBaseInfo WInfo;
    home_strengthen_function_def home_strengthen_function_def;
    public static OutputBuildPanel Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        ms_me = this;
        TopTrans = base.transform.Find("Top");
        DownTrans = base.transform.Find("Down");

        RetBtn = base.transform.Find("Ret").GetComponent<Button>();
        GetBtn = base.transform.Find("Get").GetComponent<Button>();
        FalseBtn = base.transform.Find("False").GetComponent<Button>();
        TitleText = base.transform.Find("Title").GetComponent<Text>();
        WInfo = PlayerData.Me.GetWorldInfo();
    }
    // Use this for initialization
    void Start()
    {
        FalseBtn.onClick.AddListener(OnClose);
        RetBtn.onClick.AddListener(OnClose);
        GetBtn.onClick.AddListener(OnClickGetBtn);
    }

    /// <summary>
    /// 初始化发电机窗口
    /// </summary>
    public void Init(int OutputBuildID)
    {

        GameStrengthenInfo GData = PlayerData.Me.GetGStrengthen();

        // A building seen for the first time gets a level 1 record whose LastGetTime is the
        // current world time, so its progress starts at zero. Dictionary keys are the building ID
        // turned into a string.
        if (!GData.OutputBuildInfoDic.ContainsKey("" + OutputBuildID))
        {
            OutputBuildInfo OutBF = new OutputBuildInfo();
            OutBF.Lv = 1;
            OutBF.ID = OutputBuildID;
            OutBF.LastGetTime = "" + WInfo.TheWorldTimeLong;
            GData.OutputBuildInfoDic["" + OutputBuildID] = OutBF;
        }
        ThisOutBuildInfo = GData.OutputBuildInfoDic["" + OutputBuildID];
        // The definition row is looked up with the same ID and drives every label, the icon and
        // the production timing.
        home_strengthen_function_def = home_strengthen_function_def.Get(OutputBuildID);

        TitleText.text = DescFormat.GetDesc(home_strengthen_function_def.name);

        FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        GetBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(444);
        InitTop();
        InitDown();
    }
    /// <summary>
    /// 绘制顶部内容
    /// </summary>
    void InitTop()
    {
        TopTrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(home_strengthen_function_def.desc);
        // Production time is indexed by level minus one, so level 1 reads the first entry.
        TopTrans.Find("OutPutSpeed").GetComponent<Text>().text =
            string.Format(DescFormat.GetWorldStockDesc(790), home_strengthen_function_def.produce_time[ThisOutBuildInfo.Lv - 1]);
        TopTrans.Find("OutPutLv").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(791) + ThisOutBuildInfo.Lv;
        TopTrans.Find("OutPutThing").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(792) + DescFormat.GetDesc(home_strengthen_function_def.produce_desc);

        // The icon sprite name is the building ID with a _1 suffix.
        TopTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetHomeNurturesPanel(ThisOutBuildInfo.ID + "_1");
    }
    /// <summary>
    /// 获得物品的数量
    /// </summary>
    int GetPropNum(string key)
    {
        // Keys are material IDs as strings, and a material with nothing stored yet reads as 0.
        if (ThisOutBuildInfo.PropList.ContainsKey(key))
        {
            return ThisOutBuildInfo.PropList[key].Num;
        }
        return 0;
    }
    /// <summary>
    /// 绘制下边栏
    /// </summary>
    void InitDown()
    {


        DownTrans.Find("Progress/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1005);
        // Fill is the world time elapsed since LastGetTime divided by the level's production time
        // times TimeSpeed. For example, 300 elapsed with produce_time 100 and TimeSpeed 6 gives
        // 0.5. Multiplying by 1.0f makes the division floating point, and Image.fillAmount clamps
        // the result to the 0 to 1 range.
        DownTrans.Find("Progress/Slider/Image").GetComponent<Image>().fillAmount = ((WInfo.TheWorldTimeLong - long.Parse(ThisOutBuildInfo.LastGetTime)) *1.0f /
           (home_strengthen_function_def.produce_time[ThisOutBuildInfo.Lv - 1]*WInfo.TimeSpeed));

        DownTrans.Find("OutputInfo/NowNumTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(794);
        DownTrans.Find("OutputInfo/MaxNumTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(795);

        // Counts the output slots that have a material, which sets how many of the three slot
        // objects are shown.
        int PropNum = 0;
        // A material ID of 0 leaves that slot empty. Each filled slot writes its icon, name,
        // stored amount and cap into its own child object.
        if (home_strengthen_function_def.produce_material_id_1 != 0)
        {
            ++PropNum;
            DownTrans.Find("OutputInfo/0/Icon").GetComponent<Image>().sprite =
                LoadSprite.GetMaterialSprite(home_strengthen_function_def.produce_material_type_1, home_strengthen_function_def.produce_material_id_1);
            DownTrans.Find("OutputInfo/0/Name").GetComponent<Text>().text =
                PropModule.GetPropName(home_strengthen_function_def.produce_material_type_1, home_strengthen_function_def.produce_material_id_1);
            DownTrans.Find("OutputInfo/0/Num").GetComponent<Text>().text = "" + GetPropNum("" + (home_strengthen_function_def.produce_material_id_1));
            DownTrans.Find("OutputInfo/0/Max").GetComponent<Text>().text = "" + home_strengthen_function_def.produce_material_num_max_1[ThisOutBuildInfo.Lv];
        }
        if (home_strengthen_function_def.produce_material_id_2 != 0)
        {
            ++PropNum;
            int MatType = home_strengthen_function_def.produce_material_type_2;
            int MatID = home_strengthen_function_def.produce_material_id_2;
            DownTrans.Find("OutputInfo/1/Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(MatType, MatID);
            DownTrans.Find("OutputInfo/1/Name").GetComponent<Text>().text = PropModule.GetPropName(MatType, MatID);
            DownTrans.Find("OutputInfo/1/Num").GetComponent<Text>().text = "" + GetPropNum("" + MatID);
            DownTrans.Find("OutputInfo/1/Max").GetComponent<Text>().text = "" + home_strengthen_function_def.produce_material_num_max_1[ThisOutBuildInfo.Lv];
        }
        if (home_strengthen_function_def.produce_material_id_3 != 0)
        {
            ++PropNum;
            int MatType = home_strengthen_function_def.produce_material_type_3;
            int MatID = home_strengthen_function_def.produce_material_id_3;
            DownTrans.Find("OutputInfo/2/Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(MatType, MatID);
            DownTrans.Find("OutputInfo/2/Name").GetComponent<Text>().text = PropModule.GetPropName(MatType, MatID);
            DownTrans.Find("OutputInfo/2/Num").GetComponent<Text>().text = "" + GetPropNum("" + MatID);
            DownTrans.Find("OutputInfo/2/Max").GetComponent<Text>().text = "" + home_strengthen_function_def.produce_material_num_max_1[ThisOutBuildInfo.Lv];
        }
        // Centers the visible slots 150 units apart. With 3 slots they sit at -150, 0 and 150, and
        // with 1 slot at 0.
        int StartVecX = -75 * (PropNum - 1);
        // Slots 0 up to PropNum-1 are shown and placed and the rest are hidden, so with no
        // materials every slot is hidden.
        for (int i = 0; i < PropNum; ++i)
        {
            DownTrans.Find("OutputInfo/" + i).gameObject.SetActive(true);
            DownTrans.Find("OutputInfo/" + i).localPosition = new Vector3(StartVecX + 150 * i, 0, 0);
        }
        for (int i = PropNum; i < 3; ++i)
        {
            DownTrans.Find("OutputInfo/" + i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Passes this GameObject's name to LoadPanel.ClosePanel; the close and return buttons share
    /// this handler.
    /// </summary>
    void OnClose()
    {
        LoadPanel.ClosePanel(base.name);
    }
    /// <summary>
    /// 领取物品
    /// </summary>
    void OnClickGetBtn()
    {
        // Every stored item is put into the backpack and the list is emptied, then a hint confirms
        // it. With nothing stored a different hint is shown and nothing changes.
        if (ThisOutBuildInfo.PropList.Count > 0)
        {
            foreach (PropInfo PInfo in ThisOutBuildInfo.PropList.Values)
            {
                BackpackModule.PutInBackpack(PInfo);
            }
            ThisOutBuildInfo.PropList.Clear();
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(823));
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(822));
        }

    }
    // Update is called once per frame
    void Update()
    {
        // Redrawing the bottom block each frame keeps the progress fill and stored amounts current
        // while the panel is open.
        InitDown();
    }
}
