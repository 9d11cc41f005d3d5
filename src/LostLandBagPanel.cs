/*
 * Shows the drops collected in the current lost land as a scrollable list, or an empty-state
 * message when there are none. Start looks up the child widgets, wires the return and confirm
 * buttons to close the panel, hooks up the guide button and builds the list. Each item's name
 * encodes its type, ID and count, so OnClickItem can open PropInfoPanel for it. Item clicks and
 * closing act only when ListenMouseClick.Me.GetButtonIsCanClick returns true.
 */
using UnityEngine;
using UnityEngine.UI;

public class LostLandBagPanel : MonoBehaviour
{
   //引导开始
    private Button Guide_204_Btn;

    private Text TitleText;
    private Button RetBtn;
    private Button TrueBtn;

    //引导结束

    private LostLandInfo ThisLostLandInfo;

    // Use this for initialization
    void Start()
    {
        ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        TitleText = transform.Find("Title").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("True").GetComponent<Button>();

        Guide_204_Btn = transform.Find("Guide_204").GetComponent<Button>();

        RetBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClose);
        Guide_204_Btn.onClick.AddListener(OnClickGuildBtn);
        Init();
    }

    /// <summary>
    /// Gives world positions for guide IDs 204 and 205 and a fixed far-off point for any other ID.
    /// It relies on Start having already assigned the buttons.
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        switch (GuideID)
        {
            case 204:
                return Guide_204_Btn.transform.position;
            case 205:
                return RetBtn.transform.position;
            default:
                return new Vector3(-20000, -1000);
        }
    }

    private void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(1155);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

        Transform Content = transform.Find("Scroll View/Viewport/Content");
        Transform ItemTrans = transform.Find("Item");
        
        // The "Null" label is cleared when the list has entries and shows text 1044 when it is
        // empty.
        if (ThisLostLandInfo.DropList.Count > 0)
        {
            transform.Find("Null").GetComponent<Text>().text = string.Empty;

            for (int i = 0; i < ThisLostLandInfo.DropList.Count; i++)
            {
                int _type = ThisLostLandInfo.DropList[i].Type;
                int _id = ThisLostLandInfo.DropList[i].ID;
                int _num = ThisLostLandInfo.DropList[i].Num;

                Transform _item = GameObject.Instantiate(ItemTrans);
                _item.gameObject.SetActive(true);
                _item.SetParent(Content);
                _item.localScale = Vector3.one;
                _item.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(_type, _id);
                // For example, type 100, ID 3 and count 5 produce the name "100_3_5", which
                // OnClickItem splits on '_'.
                _item.name = _type + "_" + _id + "_" + _num;
               _item.Find("Text").GetComponent<Text>().text = string.Empty + _num;
            }
        }
        else
        {
            transform.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1044);
        }
    }


    public void OnClickItem(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            string[] str = btn.name.Split('_');
            int type = int.Parse(str[0]);
            int id = int.Parse(str[1]);
            int num = int.Parse(str[2]);
            // The panel is added first, and its Me instance is then initialized with the parsed
            // type, ID and count.
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(type, id, num, false, null, null, false);
        }
    }
    
    private void OnClose()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.ClosePanel(gameObject);
        }
    }

    private void OnClickGuildBtn()
    {
        // The guide button only calls GetButtonIsCanClick and discards the result; it neither
        // closes nor opens anything.
        ListenMouseClick.Me.GetButtonIsCanClick();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
