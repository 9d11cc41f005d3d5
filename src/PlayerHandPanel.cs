/*
 * Shows the current hero's round portrait and, when the equipped skin has a head frame, overlays
 * that frame. Awake registers the static instance and caches the skin info. SetHeadFrame reads the
 * skin info again on each call, so it reflects changes made after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHandPanel : MonoBehaviour
{
    private static PlayerHandPanel ms_me;

    //当前皮肤
    SkinInfo ThisSkinInfo;

    public static PlayerHandPanel Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        ms_me = this;

        ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();


    }

    public void ShowIcon(bool info)
    {
        //头像
        transform.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(PlayerData.Me.GetHero().ID);

        transform.Find("Icon").gameObject.SetActive(info);

        // The frame is refreshed only when the icon is shown.
        if(info)
        {
            SetHeadFrame();
        }
    }
    /// <summary>
    /// 设置Icon框的异步调用方法
    /// </summary>
    public void SetHeadFrame()
    {
        ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();

        //设置边框
        if (ThisSkinInfo.HeroHeadFrameID == 0)
        {
            transform.Find("Icon/Image").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("Icon/Image").gameObject.SetActive(true);
            transform.Find("Icon/Image").GetComponent<Image>().sprite = LoadSprite.GetHeadFrame(ThisSkinInfo.HeroHeadFrameID);
        }

    }



    void Start()
    {
        
    }





    void Update() {

    }




}
