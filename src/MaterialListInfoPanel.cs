/*
 * Shows a list of required materials, giving the backpack count against the needed count for each.
 * Init builds one line per material from three parallel arrays. Both buttons only close the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaterialListInfoPanel : MonoBehaviour {

    static MaterialListInfoPanel ms_me;

    Text titleText;
    Text DescText;
    Button TrueBtn;
    Button RetBtn;

    public static MaterialListInfoPanel Me
    {
        get
        {
            return ms_me;
        }
    }

    // Use this for initialization
    void Awake()
    {
        ms_me = this;
        titleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
    }

    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(string titleName, int[] MaterialType, int[] MaterialID, int[] MaterialNum)
    {
        titleText.text = titleName;
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        string Desc = string.Empty;
        // MaterialType.Length drives the loop, so MaterialID and MaterialNum must have at least as
        // many entries. Empty arrays leave the description empty.
        for (int i = 0; i < MaterialType.Length; i++)
        {
            // A newline is added before each entry except the first, so there is no trailing line
            // break.
            if (Desc != string.Empty)
                Desc += "\n";
            int num = BackpackModule.GetPropNum(MaterialType[i], MaterialID[i]);//物品数量
            // Having exactly the needed count counts as enough. For example, 3/3 is plain text,
            // while 2/3 puts only the count in the #ab0e0e color tag.
            if (num >= MaterialNum[i])
                Desc += PropModule.GetPropName(MaterialType[i], MaterialID[i]) + DescFormat.GetWorldStockDesc(45) + num + "/" + MaterialNum[i];
            else
                Desc += PropModule.GetPropName(MaterialType[i], MaterialID[i]) + DescFormat.GetWorldStockDesc(45) + "<color=#ab0e0e>" + num + "/" + MaterialNum[i] + "</color>";
        }
        DescText.text = Desc;
    }

    #region 事件回调
    private void OnClickBtn()
    {
        LoadPanel.ClosePanel(name);
    }

    private void OnClickRet()
    {
        LoadPanel.ClosePanel(name);
    }
    #endregion
}
