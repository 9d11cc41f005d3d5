/*
 * Runs a two-screen purifier panel. Start loads the hero and the shared exploration schedule, then
 * shows child "1" or child "2". Screen "1" describes the device. Its button either sends the hero
 * toward the purifier or, once the hero is there, opens screen "2". Screen "2" lists the cost
 * items from purge_device row 1 with owned/required counts. When every item is owned, it consumes
 * them, sets IsOpenPurifier and returns to screen "1". IsOpenPurifier on the schedule is the state
 * both screens and the click handlers read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 净化器界面
/// </summary>

public class PurifierPanel : MonoBehaviour
{
    private Transform State_1_Trans;
    private Transform State_2_Trans;
    HeroInfo hero;
    ExplorationSchedule ThisExplorationSchedule;
    /// <summary>
    /// Set only by InitState_2_Trans: it starts true and turns false when any cost item is short.
    /// OnClickState_2_Btn relies on the value from the last time screen "2" was built.
    /// </summary>
    bool IsHaveMaterial;

    public PurifierPanel()
    {
    }
    void Start()
    {
        hero = PlayerData.Me.GetHero();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        // An empty FixCode list is taken to mean the code door data has not been set up yet, so
        // InitCodeDoor is called before the panel chooses a screen.
        if (ThisExplorationSchedule.codeDoorInfo.FixCode.Count == 0)
        {
            Chapter2SystemModule.InitCodeDoor();
        }
        // Both children are found before either Init method runs, because each Init method
        // switches both of them on or off.
        State_1_Trans = this.transform.Find("1");
        State_2_Trans = this.transform.Find("2");
        // -14 is the purifier's place ID; a hero already there sees the material screen while the
        // purifier is still closed, otherwise the travel screen is shown.
        if (hero.MoveState.StartPlaceID == -14 && !ThisExplorationSchedule.IsOpenPurifier)
        {
            InitState_2_Trans();
        }
        else
        {
            InitState_1_Trans();
        }
    }
    void InitState_1_Trans()
    {
        State_1_Trans.gameObject.SetActive(true);
        State_2_Trans.gameObject.SetActive(false);
        CSV.purge_device purge_device = CSV.purge_device.Get(1);
        // Every lookup in this panel uses row 1 of purge_device. Its res_id names the map sprite
        // and res_name the title.
        State_1_Trans.Find("Icon").GetComponent<UnityEngine.UI.Image>().sprite = LoadSprite.GetMapElement("" + purge_device.res_id);
        State_1_Trans.Find("Icon").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        State_1_Trans.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(purge_device.res_name);
        State_1_Trans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(871);
        // The description and button label depend on whether the purifier is open. What the button
        // does is decided separately in OnClickState_1_Btn.
        if (!ThisExplorationSchedule.IsOpenPurifier)
        {
            State_1_Trans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(879);
            State_1_Trans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        }
        else
        {
            State_1_Trans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(882);
            State_1_Trans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        }
    }
    void InitState_2_Trans()
    {
        State_1_Trans.gameObject.SetActive(false);
        State_2_Trans.gameObject.SetActive(true);
        CSV.purge_device purge_device = CSV.purge_device.Get(1);
        // Reset before the loop so that a shortfall from an earlier build does not carry over. A
        // single short item is enough to make it false.
        IsHaveMaterial = true;
        State_2_Trans.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(purge_device.res_name);
        State_2_Trans.Find("Material/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(311);
        for (int i = 0; i < purge_device.cost_item_type.Length; i++)
        {
            // The slots are children named "1", "2" and "3" under Material, so cost index i fills
            // slot i+1.
            Transform tr = State_2_Trans.Find("Material/" + (i + 1));
            tr.gameObject.SetActive(true);
            tr.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(purge_device.cost_item_type[i], purge_device.cost_item_id[i]);
            tr.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(purge_device.cost_item_type[i], purge_device.cost_item_id[i]);
            int num = BackpackModule.GetPropNum(purge_device.cost_item_type[i], purge_device.cost_item_id[i]);
            // Example: owning 2 of a required 5 shows "2/5" in red and blocks opening. Owning 7
            // shows a plain "7/5".
            if (num < purge_device.cost_item_quantity[i])
            {
                tr.Find("Num").GetComponent<Text>().text = "<color=#ab0e0e>" + num + "/" + purge_device.cost_item_quantity[i] + "</color>";
                this.IsHaveMaterial = false;
            }
            else
            {
                tr.Find("Num").GetComponent<Text>().text = num + "/" + purge_device.cost_item_quantity[i];
            }
        }
        // Slots past the end of the cost list are hidden. With two cost items only slot "3" is
        // hidden; with three, none are.
        for (int i = purge_device.cost_item_type.Length; i < 3; i++)
        {
            Transform tr = State_2_Trans.Find("Material/" + (i + 1));
            tr.gameObject.SetActive(false);
        }
        State_2_Trans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(883);
        State_2_Trans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(881);
        State_2_Trans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(880);
    }
    public void OnClose()
    {
        LoadPanel.ClosePanel(this.gameObject);
    }
    public void OnClickState_1_Btn()
    {
        // Away from place -14, the panel closes by its object name and the hero's move destination
        // becomes -14.
        if (hero.MoveState.StartPlaceID == -14)
        {
            if (!ThisExplorationSchedule.IsOpenPurifier)
            {
                InitState_2_Trans();
            }
            else
            {
                LoadPanel.ClosePanel(gameObject);
            }
        }
        else
        {
            LoadPanel.ClosePanel(name);
            Hero.SetMoveDestination(-14);
        }
    }
    public void OnClickState_2_Btn()
    {
        if (IsHaveMaterial)
        {
            CSV.purge_device purge_device = CSV.purge_device.Get(1);
            // Each cost item is removed at its full quantity. The check that allowed this was made
            // when screen "2" was last built, not at the moment of the click.
            for (int i = 0; i < purge_device.cost_item_type.Length; i++)
            {
                BackpackModule.DeleteProp(purge_device.cost_item_type[i], purge_device.cost_item_id[i], purge_device.cost_item_quantity[i]);
            }
            // The flag is set before InitState_1_Trans so that screen "1" shows the opened-state
            // text and button label.
            ThisExplorationSchedule.IsOpenPurifier = true;
            TaskbarModule.UpdateTaskbarState_Type114();
            InitState_1_Trans();
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
        }
    }
    public void OnClickMaterialItem(GameObject btn)
    {
        // The button's parent is a slot named with a 1-based number, so slot "2" gives index 1.
        // That index selects the type, ID and quantity from the same row.
        int index = int.Parse(btn.transform.parent.name) - 1;
        CSV.purge_device purge_device = CSV.purge_device.Get(1);
        // The info panel is added before PropInfoPanel.Me is used to fill it.
        LoadPanel.AddPanel("PropInfoPanel");
        int propCategory = purge_device.cost_item_type[index];
        int propId = purge_device.cost_item_id[index];
        int propNum = purge_device.cost_item_quantity[index];
        PropInfoPanel.Me.Init(propCategory, propId, propNum, false, null, null, false);
    }
    void Update()
    {
    }
}
