/*
 * Lists the rewards of one rank_list_def row: one row per drop entry, labelled with its rank
 * bracket and showing up to three reward icons. InitRewardList is called after the panel opens,
 * and clicking an icon opens PropInfoPanel with the type, prop id and count stored in the icon's
 * name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankRewardShowPanel : MonoBehaviour
{

    private Text TitleText;  //標題
    private Button RetBtn;  //返回按鈕

    private int rankID;

    private static RankRewardShowPanel me;
    public static RankRewardShowPanel Me
    {
        get
        {
            return me;
        }
    }

    void Awake()
    {
        me = this;

        TitleText = transform.Find("Title").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
    }

    void Start()
    {
        RetBtn.onClick.AddListener(OnClose);
    }

    /// <summary>
    /// Drop entries follow bracket order from first place down; any index past 12 gets an empty
    /// label.
    /// </summary>
    string GetRankStrng(int index)  //通過index獲取 對應的名次區間文字
    {
        switch (index)
        {
            case 0: return "1";
            case 1: return "2 ~ 5";
            case 2: return "6 ~ 10";
            case 3: return "11 ~ 20";
            case 4: return "21 ~ 40";
            case 5: return "41 ~ 70";
            case 6: return "71 ~ 100";
            case 7: return "101 ~ 5%";
            case 8: return "6% ~ 15%";
            case 9: return "16% ~ 30%";
            case 10: return "31% ~ 50%";
            case 11: return "51% ~ 70%";
            case 12: return "71% ~ 100%";
        }

        return string.Empty;
    }

    /// <summary>
    /// Splits each reward string into '|' parts and takes the value after '=' from the first three
    /// parts as type, prop id and count; int.Parse throws on a non-numeric value.
    /// </summary>
    public void InitRewardList(int id)
    {
        rankID = id;

        CSV.rank_list_def tableData = CSV.rank_list_def.Get(id);

        TitleText.text = DescFormat.GetWorldStockDesc(1299);
        transform.Find("TopTitle/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(389);//名次
        transform.Find("TopTitle/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1078);//獎勵品

        Transform contentTrans = transform.Find("Scroll View/Viewport/Content");
        Transform itemTrans = transform.Find("Item");

        DeleteNoUsePanel.DeleteChild(contentTrans, string.Empty);

        for (int i = 0; i < tableData.drop.Length; i++)
        {
            Transform rewardItem = GameObject.Instantiate(itemTrans); //克隆原物件
            rewardItem.SetParent(contentTrans);
            rewardItem.gameObject.SetActive(true);
            rewardItem.localScale = Vector3.one;

            rewardItem.name = "" + (i);

            rewardItem.Find("1").GetComponent<Text>().text = "" + GetRankStrng(i);

            List<string> rewardList = DropModule.AnalysisDrop(tableData.drop[i]);

            // Slots are 75 apart and the first one starts 37 to the left for each extra reward, so
            // the group sits near the centre: three rewards land at -74, 1 and 76, and one reward
            // at 0.
            float FirstPosX = -37 * (rewardList.Count - 1);  //依獎勵數量將獎勵方格置中 並作為首格的位置

            for (int n = 0; n < rewardList.Count; n++)  //有幾個獎勵抽出幾格來顯示
            {
                string[] temps = rewardList[n].Split('|');

                int Type = int.Parse(temps[0].Split('=')[1]);
                int PropID = int.Parse(temps[1].Split('=')[1]);
                int Num = int.Parse(temps[2].Split('=')[1]);

                rewardItem.Find("Reward/" + (n + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Type, PropID);
                rewardItem.Find("Reward/" + (n + 1)).localPosition = new Vector3(FirstPosX + 75 * n, 0, 0);
                rewardItem.Find("Reward/" + (n + 1) + "/num").GetComponent<Text>().text = "" + Num;
                // The icon's name now carries Type_PropID_Num for OnClickRewardItem; the rename
                // comes after the slot's last lookup by number.
                rewardItem.Find("Reward/" + (n + 1)).name = Type + "_" + PropID + "_" + Num;
            }

            // Each row has three reward slots, and any unused ones are moved to x -10000, out of
            // view.
            for (int n = rewardList.Count; n < 3; n++)
            {
                rewardItem.Find("Reward/" + (n + 1)).localPosition = new Vector3(-10000, 0, 0);
            }
        }
    }

    /// <summary>
    /// Reads back the Type_PropID_Num name written in InitRewardList.
    /// </summary>
    public void OnClickRewardItem(GameObject btn) //點擊獎勵預覽
    {
        string[] temp = btn.name.Split('_');

        int type = int.Parse(temp[0]);
        int propID = int.Parse(temp[1]);
        int num = int.Parse(temp[2]);

        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(type, propID, num, false, null, null, false);
    }

    void OnClose()  //點擊關閉按鈕
    {
        LoadPanel.ClosePanel(gameObject);
    }

    void Update()
    {
    }
}
