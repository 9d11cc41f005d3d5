/*
 * Shows the idle reward summary for the player's monster crypt, then marks those rewards as
 * collected. Awake runs the HangUpModule settlement calls and caches the child UI elements. Start
 * reads the crypt info from PlayerData, fills the panel through Init and wires the buttons. Init
 * works out the idle time shown and fills the fixed-output slots from the cave_content_def row for
 * the current level. It then builds one cloned item per other drop and stamps the last-collect
 * time as now. The item click handlers read the clicked object's name as an index into the same
 * data the panel was built from.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class HangUpPanel : MonoBehaviour {
    /// <summary>
    /// Crypt data read in Start. Init reads and rewrites its LastGetRewardTime, and both item click
    /// handlers index into its lists.
    /// </summary>
    private MonsterCryptInfo ThisMonsterCryptInfo;
    private Text TitleText;
    private Text HangUpTimeText;
    private Button RetBtn;
    private Button TrueBtn;
    private Button HelpBtn;
    private Transform FixedOutput;
    private Transform OtherDrop;
    private Transform HangUpHintUI;

    public HangUpPanel() {
    }

    private void Awake() {
        // These run in Awake, which Unity calls before Start, so the settlement has already
        // happened by the time Start reads the crypt info and its prop lists.
        HangUpModule.SettlementBonus();
        HangUpModule.putRewardInBack();
        this.TitleText = this.transform.Find("Title").GetComponent<Text>();
        this.HangUpTimeText = this.transform.Find("HangUpTime").GetComponent<Text>();
        this.RetBtn = this.transform.Find("Ret").GetComponent<Button>();
        this.TrueBtn = this.transform.Find("True").GetComponent<Button>();
        this.HelpBtn = this.transform.Find("Help").GetComponent<Button>();
        this.FixedOutput = this.transform.Find("FixedOutput");
        this.OtherDrop = this.transform.Find("OtherDrop");
        this.HangUpHintUI = this.transform.Find("HangUpHintUI");
    }

    private void Start() {
        this.ThisMonsterCryptInfo = PlayerData.Me.GetMonsterCrypt();
        this.Init();
        //按鈕添加事件
        this.RetBtn.onClick.AddListener(this.OnClose);
        this.TrueBtn.onClick.AddListener(this.OnClose);
        this.HelpBtn.onClick.AddListener(this.OnClickHelpBtn);
    }

    private void Init() {
        // A stored "0" is replaced by the current time, so the elapsed time computed below comes
        // out as zero.
        if (this.ThisMonsterCryptInfo.LastGetRewardTime == "0") {
            this.ThisMonsterCryptInfo.LastGetRewardTime = TimeFormat.GetBeijingTimeTotalSeconds();
        }
        // Both times are strings of total seconds parsed as doubles; a non-numeric string would
        // make double.Parse throw.
        double HangUpTime = double.Parse(TimeFormat.GetBeijingTimeTotalSeconds()) - double.Parse(this.ThisMonsterCryptInfo.LastGetRewardTime);
        // Caps the shown idle time at 604800 seconds (seven days): an elapsed 700000 seconds is
        // displayed as 604800.
        if (HangUpTime > (7 * 24 * 3600)) {
            HangUpTime = 7 * 24 * 3600;
        }
        this.TitleText.text = DescFormat.GetWorldStockDesc(830);
        this.HangUpTimeText.text = DescFormat.GetWorldStockDesc(831) + TimeFormat.GetTimeFormat_2((long)HangUpTime, "时分", string.Empty);
        this.TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        this.HangUpHintUI.gameObject.SetActive(false);
        this.InitFixOutput();
        this.InitOtherDrop();
        this.ThisMonsterCryptInfo.LastGetRewardTime = TimeFormat.GetBeijingTimeTotalSeconds(); //每张看过之后就更新上次收取时间
    }

    private void InitFixOutput() {
        this.FixedOutput.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(832);
        cave_content_def mCave_content_def = cave_content_def.Get(HangUpModule.GetNowLv());
        // Starting x for the slots, which are placed 210 units apart. With three rewards num is
        // -492, giving x of -492, -282 and -72; with one reward the single slot sits at 0.
        int num = -246 * (mCave_content_def.handup_reward_type.Length - 1);
        // The type, id and num arrays are read at the same index, so the table row has to keep
        // them the same length.
        for (int index = 0; index < mCave_content_def.handup_reward_type.Length; ++index) {
            int type = mCave_content_def.handup_reward_type[index];
            int id = mCave_content_def.handup_reward_id[index];
            int Speed = mCave_content_def.handup_reward_num[index];
            Transform PropItem = this.FixedOutput.Find("" + index);
            PropItem.gameObject.SetActive(true);
            PropItem.localPosition = new Vector3((float)(num + 210 * index), PropItem.localPosition.y);
            PropItem.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(type, id);
            // The amount shown comes from the crypt's FixPropList via HangUpModule.GetDropNum,
            // while Speed is the table's per-entry number.
            PropItem.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100) + DescFormat.GetWorldStockDesc(45) + HangUpModule.GetDropNum(this.ThisMonsterCryptInfo.FixPropList, type, id);
            PropItem.Find("OutPutSpeed").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(833), Speed);
            PropItem.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type, id);
        }
        // Hides the slots this level does not use; the slot children are looked up by the names 0,
        // 1 and 2.
        for (int index = mCave_content_def.handup_reward_type.Length; index < 3; ++index) {
            Transform PropItem = this.FixedOutput.Find("" + index);
            PropItem.gameObject.SetActive(false);
        }
    }

    private void InitOtherDrop() {
        this.OtherDrop.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(834);
        Transform ItemPrefab = this.OtherDrop.Find("Item");
        Transform content = this.OtherDrop.Find("Scroll View/Viewport/Content");
        //先删除旧的
        DeleteNoUsePanel.DeleteChild(content, string.Empty);
        // The template is switched on so every clone starts active, then switched off again after
        // the loop so it stays hidden where it sits.
        ItemPrefab.gameObject.SetActive(true);
        if (this.ThisMonsterCryptInfo.OtherPropList.Count == 0) {
            this.OtherDrop.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1044);
        }
        else {
            this.OtherDrop.Find("Null").GetComponent<Text>().text = string.Empty;
        }
        for (int index = 0; index < this.ThisMonsterCryptInfo.OtherPropList.Count; ++index) {
            PropInfo mMaterialInfo = this.ThisMonsterCryptInfo.OtherPropList[index];
            Transform MaterialItem = (Transform)Instantiate(ItemPrefab);
            MaterialItem.SetParent(content);
            MaterialItem.localScale = Vector3.one;
            // Naming each clone by its list index is what lets OnClickOtherMaterialItem parse the
            // index back out.
            MaterialItem.name = string.Empty + index;
            MaterialItem.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(mMaterialInfo.Type, mMaterialInfo.ID);
            MaterialItem.Find("Num").GetComponent<Text>().text = string.Empty + mMaterialInfo.Num;
        }
        ItemPrefab.gameObject.SetActive(false);
    }

    private void InitHangUpHintUI() {
        this.HangUpHintUI.gameObject.SetActive(true);
        this.HangUpHintUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(838);
        this.HangUpHintUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(839) + "\n" + DescFormat.GetWorldStockDesc(840) + "\n" + DescFormat.GetWorldStockDesc(841) + "\n" + DescFormat.GetWorldStockDesc(842);
        this.HangUpHintUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    private void OnClose() {
        LoadPanel.ClosePanel(this.name);
    }

    private void OnClickHelpBtn() {
        this.InitHangUpHintUI();
    }

    /// <summary>
    /// Only hides the help overlay that OnClickHelpBtn opens; nothing in this class hooks it to a
    /// button.
    /// </summary>
    public void OnCloseHintUI() {
        this.HangUpHintUI.gameObject.SetActive(false);
    }

    public void OnClickFixMaterialItem(GameObject btn) {
        cave_content_def mCave_content_def = cave_content_def.Get(HangUpModule.GetNowLv());
        // The clicked slot's name ("0" to "2") is the index into the table arrays, and the detail
        // panel gets the table's per-entry number rather than the collected amount.
        int index = int.Parse(btn.name);
        int type = mCave_content_def.handup_reward_type[index];
        int id = mCave_content_def.handup_reward_id[index];
        int num = mCave_content_def.handup_reward_num[index];
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(type, id, num, false, null, null, false);
    }

    public void OnClickOtherMaterialItem(GameObject btn) {
        int index = int.Parse(btn.name);
        // Indexes the same OtherPropList that InitOtherDrop built from, using the name that loop
        // gave each clone.
        PropInfo mMaterialInfo = this.ThisMonsterCryptInfo.OtherPropList[index];
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(mMaterialInfo.Type, mMaterialInfo.ID, mMaterialInfo.Num, false, null, null, false);
    }

    private void Update() {
    }
}
