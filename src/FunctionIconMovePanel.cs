/*
 * Animates the icon of the first function ID in a list from where it sits to the matching button
 * under MainPanel's "RightDown" group, then hands the rest of the list to FunctionpenHintPanel and
 * closes itself. Awake finds the icon, Init picks the sprite, target, speed and direction, and
 * Update moves the icon each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FunctionIconMovePanel : MonoBehaviour
{
    private float speed = 10;
    private Transform IconTrans;

    private List<int> OpenFunctionID;
    /// <summary>
    /// Set in Awake, so the instance that woke last is the one returned.
    /// </summary>
    private static FunctionIconMovePanel ms_me;

    private Vector3 StartPosition, DestinationPosition;
    private Vector3 dir;
    public static FunctionIconMovePanel Me
    {
        get
        {
            return ms_me;
        }
    }

    void Awake()
    {
        ms_me = this;
        IconTrans = transform.Find("Icon");
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// The list is kept by reference and shortened from the front, so the caller sees each
    /// RemoveAt. Without MainPanel, nothing animates and the next hint opens at once.
    /// </summary>
    public void Init(List<int> id)
    {
        if (MainPanel.Me != null)
        {
            OpenFunctionID = id;
            if (MainPanel.Me != null)
            {
                MainPanel.Me.SetBtnPosition(OpenFunctionID[0]);
            }

            IconTrans.GetComponent<Image>().sprite = LoadSprite.GetFunctionIcon(OpenFunctionID[0]);
            IconTrans.GetComponent<Image>().SetNativeSize();
            StartPosition = new Vector3(IconTrans.position.x, IconTrans.position.y);
            // Only IDs 1 to 3 set a target; any other leaves DestinationPosition unchanged.
            if (OpenFunctionID[0] == 1)
            {
                DestinationPosition = MainPanel.Me.transform.Find("RightDown/LostLand").position;
            }
            else if (OpenFunctionID[0] == 2)
            {
                DestinationPosition = MainPanel.Me.transform.Find("RightDown/Artifact").position;
            }
            else if (OpenFunctionID[0] == 3)
            {
                DestinationPosition = MainPanel.Me.transform.Find("RightDown/BossOfWorld").position;
            }
            // Speed equals the starting distance, so a 300-unit trip runs at 300 units per second
            // and ends in about one second.
            speed = GetSceneInfo.GetDistance(IconTrans.position, DestinationPosition);
            // Points from target back to start, which is why IconMove subtracts it.
            dir = (StartPosition - DestinationPosition).normalized;
        }
        else
        {
            OpenFunctionID = id;
            OpenFunctionID.RemoveAt(0);
            if (OpenFunctionID.Count > 0)
            {
                LoadPanel.AddPanel("FunctionpenHintPanel");
                FunctionpenHintPanel.Me.Init(OpenFunctionID);
            }
            LoadPanel.ClosePanel(this.gameObject);
        }

    }

    void IconMove()
    {
        Vector3 end = IconTrans.position - dir * speed * Time.deltaTime;
        float len = GetSceneInfo.GetDistance(IconTrans.position, DestinationPosition);
        float dates = GetSceneInfo.GetDistance(end, DestinationPosition);
        // A step counts only while it gets closer. With 5 units left and a 10-unit step, both
        // distances are 5, so the move ends without snapping to the target.
        if (len > dates)
        {
            IconTrans.position = end;
        }
        else
        {
            OpenFunctionID.RemoveAt(0);
            if (OpenFunctionID.Count > 0)
            {
                LoadPanel.AddPanel("FunctionpenHintPanel");
                FunctionpenHintPanel.Me.Init(OpenFunctionID);
            }
            LoadPanel.ClosePanel(this.gameObject);
            MainPanel.Me.OpenFuncton();
        }
    }

    // Update is called once per frame
    void Update()
    {
        IconMove();
    }

}
