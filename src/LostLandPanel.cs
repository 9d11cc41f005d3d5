/*
 * Map-selection panel for the lost land. Start finds its widgets, wires the buttons and then
 * builds both lists. The top list shows one image per map in lostland_map_def and selects the
 * first map enumerated, along with its completion percentage. The bottom list shows that map's
 * bonus items, and each item's name encodes type_id_num so OnClickItem can open PropInfoPanel.
 * Confirming stores the chosen map and opens ReadjustResourcesPanel. InitTop must run before
 * InitDown, because it sets ClickMapID.
 */
using UnityEngine;
using UnityEngine.UI;

public class LostLandPanel : MonoBehaviour {
    Text TitleText;
    Button RetBtn;

    Button FalseBtn;
    Button NextBtn;
    Button HelpBtn;
    /// <summary>
    /// 0 means no map is chosen; InitTop sets it to the first map id enumerated, and nothing in
    /// this panel changes it afterwards.
    /// </summary>
    private int ClickMapID;
    // Use this for initialization
    void Start () {
        TitleText = transform.Find("Title").GetComponent<Text>();

        RetBtn = transform.Find("Ret").GetComponent<Button>();
        FalseBtn = transform.Find("False").GetComponent<Button>();
        
        NextBtn = transform.Find("True").GetComponent<Button>();

        HelpBtn = transform.Find("HelpBtn").GetComponent<Button>();

        RetBtn.onClick.AddListener(OnClose);
        FalseBtn.onClick.AddListener(OnClose);

        NextBtn.onClick.AddListener(OnClickNextBtn);
        HelpBtn.onClick.AddListener(OnClickHelp);

        Init();
    }

    private void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(1111);

        FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        NextBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1113);

        InitTop();
        InitDown();
    }

    /// <summary>
    /// Adds up searching_point over every lostland_searching row whose map equals ClickMapID,
    /// giving the denominator of the progress percentage; the result is 0 when no row matches.
    /// </summary>
    private int SetMaxTaskIntegral()
    {
        int temp = 0;
        foreach (var keyValue in CSV.lostland_searching.ms_table)
        {
            if (keyValue.Value.map == ClickMapID)
            {
                temp += keyValue.Value.searching_point;
            }
        }
        return temp;
    }

    private void InitTop()
    {
        Transform DownContent = transform.Find("Top/Scroll View/Viewport/Content");
        Transform Item = transform.Find("Top/Item");
        foreach (var keyValue in CSV.lostland_map_def.ms_table)
        {
            Transform temp = Instantiate(Item);
            temp.gameObject.SetActive(true);
            temp.SetParent(DownContent);
            temp.localScale = Vector3.one;

            temp.GetComponent<Image>().sprite = LoadSprite.GetLostLandRes("MapView_" + keyValue.Value.id);
            // Only the first table entry enumerated becomes the selection, so which map is chosen
            // depends on the table's enumeration order.
            if (ClickMapID == 0)
            {
                ClickMapID = keyValue.Value.id;
            }
        }
        // Progress is keyed by the map id as a string; a missing key is created as 0 so the read
        // below finds a value.
        if (!PlayerData.Me.GetThisLostLandInfo().TaskIntegral.ContainsKey("" + ClickMapID))
        {
            PlayerData.Me.GetThisLostLandInfo().TaskIntegral["" + ClickMapID] = 0;
        }
        // For example, 30 earned of 120 possible points gives 0.25, shown as "25%"; the int cast
        // truncates rather than rounds.
        float temp2 = PlayerData.Me.GetThisLostLandInfo().TaskIntegral["" + ClickMapID] * 1f / SetMaxTaskIntegral();
        transform.Find("Top/Title/Name").GetComponent<Text>().text = DescFormat.GetDesc(CSV.lostland_map_def.Get(ClickMapID).name) + "     " + DescFormat.GetWorldStockDesc(1199) + (int)(temp2 * 100) + "%";
    }

    private void InitDown()
    {
        transform.Find("Down/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1112);
        CSV.lostland_map_def lostlandmapdef = CSV.lostland_map_def.Get(ClickMapID);
        Transform DownContent = transform.Find("Down/Scroll View/Viewport/Content");
        Transform Item = transform.Find("Down/Item");
        // bonus_types and bonus_ids are parallel arrays read by the same index, and every item is
        // shown with a count of 1.
        for (int i = 0; i < lostlandmapdef.bonus_types.Length; i++)
        {
            int type = lostlandmapdef.bonus_types[i];
            int id = lostlandmapdef.bonus_ids[i];
            int num = 1;
            Transform temp = Instantiate(Item);
            temp.gameObject.SetActive(true);
            temp.SetParent(DownContent);
            temp.localScale = Vector3.one;

            temp.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type, id);
            // OnClickItem parses this name back into type, id and count.
            temp.name = type + "_" + id + "_" + num;
        }
    }

    public void OnClickItem(GameObject btn)
    {
        // Expects the three '_' separated integers written by InitDown; any other name fails to
        // parse.
        string[] snames = btn.name.Split('_');
        int type = int.Parse(snames[0]);
        int id = int.Parse(snames[1]);
        int num = int.Parse(snames[2]);
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(type, id, num, false);
    }

    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    private void OnClickNextBtn()
    {
        // The map is stored before the panel closes, so ReadjustResourcesPanel opens with it
        // already set.
        PlayerData.Me.GetThisLostLandInfo().MapID = ClickMapID;
        LoadPanel.AddPanel("ReadjustResourcesPanel");
        LoadPanel.ClosePanel(gameObject);
    }

    private void OnClickHelp()
    {
        CSV.lostland_map_def lostlandmapdef = CSV.lostland_map_def.Get(ClickMapID);
        LoadPanel.AddPanel("LostLandHelpPanel");
        string temp = DescFormat.GetWorldStockDesc(1197);
        // Each "<br>" in the help text becomes a blank line.
        temp = temp.Replace("<br>", "\n\n");
        LostLandHelpPanel.Me.Init(DescFormat.GetWorldStockDesc(689), temp);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
