/*
 * Shows the name, description and hint text for one debris record chosen by ID, and closes itself
 * when its own button is clicked. Awake caches the three Text children and the player's ID list,
 * and publishes the instance through Me, so Init can only run after Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CSV;
using Umeng;
using UnityEngine.EventSystems;

public class DebrisInfoPanel : MonoBehaviour
{
    static DebrisInfoPanel ms_me;
    Text TitleText;
    Text DescText;
    Text HintText;
    List<int> DebrisList;
    public static DebrisInfoPanel Me { get { return ms_me; } }

    void Awake()
    {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        HintText = transform.Find("Hint").GetComponent<Text>();
        DebrisList = PlayerData.Me.GetVolumeIDList();
    }

    // Use this for initialization
    void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(OnClickClose);
    }

    public void Init(int DebrisID)
    {
        record_content_def PDef = record_content_def.Get(DebrisID);
        TitleText.text = DescFormat.GetDesc(PDef.record_name);
        DescText.text = DescFormat.GetDesc(PDef.record_desc);
        HintText.text = DescFormat.GetWorldStockDesc(365);

        // Adds the shown ID to the list cached in Awake unless it is already there, so each ID
        // appears in it at most once.
        if (!DebrisList.Contains(DebrisID))
        {
            DebrisList.Add(DebrisID);
        }
    }

    void OnClickClose()
    {
        LoadPanel.ClosePanel(this.name);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
