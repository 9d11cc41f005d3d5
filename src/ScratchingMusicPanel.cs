/*
 * Shows the player's progress toward a riddle's key-item target. Start caches the player data, the
 * child widgets and the button hooks, then calls Init. Init writes the title, draws a target if
 * none is stored yet, and saves the percentage on the shared exploration schedule. Update then
 * refreshes the held count every frame but only displays the saved percentage, so the count stays
 * live while the percentage changes only when Init runs. Both buttons just close the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScratchingMusicPanel : MonoBehaviour
{
    private ExplorationSchedule ThisExplorationSchedule;
    private WorldBaseInfo winfo;
    private HeroInfo hero;
	// Use this for initialization
	void Start () {

        hero = PlayerData.Me.GetHero();
        winfo = PlayerData.Me.GetWorldInfo();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        // Children are found by fixed names; if one is renamed, Find returns null and the
        // GetComponent call throws.
        titleText = transform.Find("Title").GetComponent<Text>();
        PropNumText = transform.Find("PropNum").GetComponent<Text>();
        ProgressText = transform.Find("Progress").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
        TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
        Init();
    }
    public void Init()
    {
        //显示树洞名字
        titleText.text = DescFormat.GetDesc(CSV.riddle_def.Get(1).riddle_name);
        // Every lookup in this panel uses riddle row 1.
        CSV.riddle_def ThisRiddleCsv=CSV.riddle_def.Get(1);
        //显示树洞需要提示书
        int BookNum = BackpackModule.GetPropNum(ThisRiddleCsv.riddle_key_type,ThisRiddleCsv.riddle_key_id);
        PropNumText.text = PropModule.GetPropName(ThisRiddleCsv.riddle_key_type,ThisRiddleCsv.riddle_key_id)+BookNum;
        // Scratched, the card weighs the key items held against the number the search needs (drawn
        // once between the riddle's min and max); at 100% the butterflies show.
        if (!ThisExplorationSchedule.IsShowButterfly)
        {
            // A stored target of zero or less means none has been drawn yet. The stored string
            // must parse as a float, or float.Parse throws.
            if (float.Parse(ThisExplorationSchedule.MaxButterflyShowPara) <= 0)
            {
                ThisExplorationSchedule.MaxButterflyShowPara = string.Empty + Random.Range(ThisRiddleCsv.riddle_key_value_min, ThisRiddleCsv.riddle_key_value_max);
            }
            // Example: 3 keys against a target of 12 gives 3 * 100 / 12 = 25, stored as "25".
            // Holding 15 keys gives 125, which sets the flag and is stored as 100.
            float Para = BookNum * 100f / float.Parse(ThisExplorationSchedule.MaxButterflyShowPara);
            // Once this is true, later Init calls skip the whole block, so the progress stays at
            // 100.
            ThisExplorationSchedule.IsShowButterfly = Para >= 100f;
            ThisExplorationSchedule.ButterflyShowPara = string.Empty + (ThisExplorationSchedule.IsShowButterfly ? 100f : Para);
        }
        //显示按钮文字
        TrueBtn.transform.Find("Text").GetComponent<Text>().text=DescFormat.GetWorldStockDesc(111);
        //刷新任务栏状态
        TaskbarModule.UpdateTaskbarState_Type100();
    }
    /// <summary>
    /// Confirm and return do the same thing: both close this panel by its object name.
    /// </summary>
    private void OnClickBtn()
    {
        LoadPanel.ClosePanel(name);
    }
    private void OnClickRet()
    {
        LoadPanel.ClosePanel(name);
    }
    private Text titleText;
    private Text PropNumText;
    private Text ProgressText;
    private Button RetBtn;
    private Button TrueBtn;
    // Update is called once per frame
    void Update () {
        //显示树洞需要提示书
        CSV.riddle_def ThisRiddleCsv = CSV.riddle_def.Get(1);
        int BookNum = BackpackModule.GetPropNum(ThisRiddleCsv.riddle_key_type, ThisRiddleCsv.riddle_key_id);
        // This replaces the text Init wrote, adding a separator text between the name and the
        // count.
        PropNumText.text = PropModule.GetPropName(ThisRiddleCsv.riddle_key_type, ThisRiddleCsv.riddle_key_id) + DescFormat.GetWorldStockDesc(45) + BookNum;
        if (!ThisExplorationSchedule.IsShowButterfly)
        {
            // "F2" gives two decimals, e.g. 25 shows as "25.00%". The value shown is the one Init
            // stored, not a fresh calculation.
            ProgressText.text = DescFormat.GetWorldStockDesc(384) + float.Parse(ThisExplorationSchedule.ButterflyShowPara).ToString("F2") + "%";
        }
        else
        {
            ProgressText.text = DescFormat.GetWorldStockDesc(384) + "100.00%";
        }

    }
}
