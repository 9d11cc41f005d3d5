/*
 * Shows the world-boss reward table as thirteen rank bands, the first seven by absolute rank and
 * the last six by percentage. Each band shows its reward count from row 1 of Boss_of_World_def.
 * The return button and the confirm button both close the panel through LoadPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardExplainPanel : MonoBehaviour
{
    Text TitleText;
    Button RetBtn;
    Button TrueBtn;

    CSV.Boss_of_World_def boss_Of_World_Def;

    void Awake()
    {
        // Awake runs before Start, so the table row and child references are ready when Start
        // fills in the texts.
        boss_Of_World_Def = CSV.Boss_of_World_def.Get(1);
        TitleText = transform.Find("Title").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
    }
    // Use this for initialization
    void Start()
    {
        RetBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClose);

        InitDesc();
        InitInfoList();
    }

    void InitDesc()
    {
        // The title, column headers and button label are looked up by ID through DescFormat.
        TitleText.text = DescFormat.GetWorldStockDesc(1299);
        transform.Find("TopTitle/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(389);
        transform.Find("TopTitle/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1078);

        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    void InitInfoList()
    {
        transform.Find("Info/1/Top").GetComponent<Text>().text = "1";
        transform.Find("Info/2/Top").GetComponent<Text>().text = "2 ~ 5";
        transform.Find("Info/3/Top").GetComponent<Text>().text = "6 ~ 10";
        transform.Find("Info/4/Top").GetComponent<Text>().text = "11 ~ 20";
        transform.Find("Info/5/Top").GetComponent<Text>().text = "21 ~ 40";
        transform.Find("Info/6/Top").GetComponent<Text>().text = "41 ~ 70";
        transform.Find("Info/7/Top").GetComponent<Text>().text = "71 ~ 100";

        transform.Find("Info/8/Top").GetComponent<Text>().text = "101 ~ 5%";
        transform.Find("Info/9/Top").GetComponent<Text>().text = "6% ~ 15%";
        transform.Find("Info/10/Top").GetComponent<Text>().text = "16% ~ 30%";
        transform.Find("Info/11/Top").GetComponent<Text>().text = "31% ~ 50%";
        transform.Find("Info/12/Top").GetComponent<Text>().text = "51% ~ 70%";
        transform.Find("Info/13/Top").GetComponent<Text>().text = "71% ~ 100%";

        // Row i + 1 shows rank_drop_quantity[i], so the array needs at least 13 entries in the
        // same order as the bands above. For example, index 1 fills the 2 ~ 5 row.
        for (int i = 0; i < 13; i++)
        {
            transform.Find("Info/" + (i + 1) + "/Reward/S/Num").GetComponent<Text>().text = string.Empty + boss_Of_World_Def.rank_drop_quantity[i];
        }
    }

    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
