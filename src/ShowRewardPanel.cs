/*
 * Lists reward drops in a scroll view and, when closed, goes on to a follow-up screen chosen by
 * flags. Init parses each drop string, clones the Item template under Content once per entry, and
 * keeps the list. OnClickMaterial later parses again the entry whose index is stored in the
 * clicked row's name. OnClose picks at most one follow-up, checking the crypt flag first, then the
 * resource monster flag, then the resource map flag.
 */
using System;
using System.Collections.Generic;
using DB;
using UnityEngine;
using UnityEngine.UI;

public class ShowRewardPanel : MonoBehaviour
{
    static ShowRewardPanel ms_me;

    public static ShowRewardPanel Me
    {
        get { return ms_me; }
    }

    Text TitleText;
    Button RetBtn;
    Button TrueBtn;
    Transform ItemTrans;
    Transform ContentTrans;
    List<string> ThisDropList;
    bool IsMonsterCrypt;
    bool IsMonsterResource;
    bool IsResourceMap;

    void Awake()
    {
        ms_me = this;

        TitleText = transform.Find("Title").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
        ItemTrans = transform.Find("Item");
        ContentTrans = transform.Find("Scroll View/Viewport/Content");
    }

    void Start()
    {
        TrueBtn.onClick.AddListener(OnClose);
        RetBtn.onClick.AddListener(OnClose);
    }

    /// <summary>
    /// Each entry needs at least three '|'-separated key=value fields, in the order material ID,
    /// material index, drop count. For example, "id=3|idx=1|num=5" gives ID 3, index 1 and count 5.
    /// A missing field or a non-integer value throws. A null list adds no rows.
    /// </summary>
    public void Init(List<string> DropInfoList, bool MonsterCrypt = false, bool MonsterResource = false, bool ResourceMap = false)
    {
        IsResourceMap = ResourceMap;
        IsMonsterCrypt = MonsterCrypt;
        IsMonsterResource = MonsterResource;
        TitleText.text = DescFormat.GetWorldStockDesc(605);
        ThisDropList = DropInfoList;

        // Rows are only appended here; rows already under Content are not removed.
        if (DropInfoList != null)
        {
            for (int i = 0; i < DropInfoList.Count; ++i)
            {
                string[] strInfo = DropInfoList[i].Split('|');
                int MaterialID = int.Parse(strInfo[0].Split('=')[1]);
                int MaterialIDIndex = int.Parse(strInfo[1].Split('=')[1]);
                int DropNum = int.Parse(strInfo[2].Split('=')[1]);

                Transform item = Instantiate(ItemTrans);
                item.gameObject.SetActive(true);
                // SetParent keeps world scale by default, which can change the local scale, so the
                // scale is reset to one afterwards.
                item.SetParent(ContentTrans);
                item.localScale = Vector3.one;

                item.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(MaterialID, MaterialIDIndex);
                item.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(MaterialID, MaterialIDIndex);
                item.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(413) + DropNum;
                // The row is named after its list index, such as "2", which OnClickMaterial parses
                // back to find the entry.
                item.name = string.Empty + i;
            }
        }

        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    void OnClose()
    {
        // With no flag set, the panel just closes.
        LoadPanel.ClosePanel(name);

        if (IsMonsterCrypt)
        {
            LoadPanel.ClosePanel("FightEventPanel");
            LoadPanel.AddPanel("MonsterCryptPanel");
        }
        else if (IsMonsterResource)
        {
            LoadPanel.ClosePanel("FightEventPanel");
            LoadPanel.AddPanel("ResourceMonsterPanel");
        }
        else if (IsResourceMap)
        {
            // Unlike the other branches, the map jump runs before FightEventPanel closes, and no
            // panel is added.
            MapJumpModule.MapJump(100);
            LoadPanel.ClosePanel("FightEventPanel");
        }
    }

    /// <summary>
    /// 点击材料
    /// </summary>
    public void OnClickMaterial(GameObject btn)
    {
        // The button object's name must be the row index set by Init, and ThisDropList must still
        // be the list Init received; a non-numeric name throws.
        int index = int.Parse(btn.transform.name);
        string[] strInfo = ThisDropList[index].Split('|');
        int MaterialID = int.Parse(strInfo[0].Split('=')[1]);
        int MaterialIDIndex = int.Parse(strInfo[1].Split('=')[1]);
        int DropNum = int.Parse(strInfo[2].Split('=')[1]);

        LoadPanel.AddPanel("PropInfoPanel");
        // AddPanel runs before Me.Init, which reads the instance reference.
        PropInfoPanel.Me.Init(MaterialID, MaterialIDIndex, DropNum, false, null, null, false);
    }

    void Update()
    {
    }
}
