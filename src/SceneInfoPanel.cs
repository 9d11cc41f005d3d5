/*
 * Shows the details of one scene: its name, description, picture, optional drop text, travel
 * distance from the hero's current place and up to four pass conditions, then acts on the main
 * button. Awake stores the instance in the static Me and caches the UI parts. Callers reach the
 * panel through Me and call Init with a scene ID, which is kept in DestinationSceneID for
 * PassCondtionString, OnClickBtn and OnClickHelp to read later. Start puts the player in the
 * SceneInfo state, and the return button sets it back to None when it closes the panel.
 */
using UnityEngine.UI;
using UnityEngine;
using cs;
using System.Collections.Generic;

public class SceneInfoPanel : MonoBehaviour
{
    //SceneInfoPanel 单例
    static SceneInfoPanel ms_me = null;

    Text TitleText;
    Text DescText;
    Image SceneImage;
    Button Btn;
    Button Ret;
    Button Guild_42;
    Button Guild_43;

    /// <summary>
    /// 主角信息
    /// </summary>
    HeroInfo hero = null;
    /// <summary>
    /// 目的地PanelID
    /// </summary>
    int DestinationSceneID = 0;

    /// <summary>
    /// 获得SceneInfoPanel单例
    /// </summary>
    public static SceneInfoPanel Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        // Set in Awake, which runs before Start, so Me and the cached fields are ready for an Init
        // call made before Start.
        ms_me = this;
        hero = PlayerData.Me.GetHero();
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        SceneImage = transform.Find("Image").GetComponent<Image>();
        Btn = transform.Find("Button").GetComponent<Button>();
        Ret = transform.Find("Ret").GetComponent<Button>();
        Guild_42 = transform.Find("Guild_42").GetComponent<Button>();
        Guild_43 = transform.Find("Guild_43").GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {
        // Paired with OnClickRet, which resets the state to None.
        Hero.SetPlayerState(PlayerState.SceneInfo);
        Ret.onClick.AddListener(OnClickRet);
        Guild_42.onClick.AddListener(OnClickGuildBtn);
        Guild_43.onClick.AddListener(OnClickGuildBtn);
    }

    /// <summary>
    /// 初始化SceneInfoPanel
    /// </summary>
    /// <param name="SceneID"></param>
    public void Init(int SceneID)
    {
        //初始化目的地ID
        DestinationSceneID = SceneID;

        //获得场景表信息
        CSV.instance_def say = CSV.instance_def.Get(SceneID);

        TitleText.text = DescFormat.GetDesc(say.instance_name);
        DescText.text = DescFormat.GetDesc(say.instance_desc);

        SceneImage.sprite = LoadSprite.GetMapView("" + say.instance_resource);
        SceneImage.SetNativeSize();

        // A drop_desc of "0" skips the drop line; any other value is appended on a new line after
        // a stock label.
        if (say.drop_desc != "0")
        {
            DescText.text = DescText.text + '\n' + DescFormat.GetWorldStockDesc(163) + DescFormat.GetDesc(say.drop_desc);
        }

        //设置距离
        if (hero.MoveState.StartPlaceID != SceneID)
        {
            // The raw map distance is scaled by distance_para as a percentage. For example, a raw
            // distance of 50 with distance_para 80 gives 40.0, shown as "40.0km".
            float dist = GetSceneInfo.GetDistance(GetSceneInfo.GetPosition(hero.MoveState.StartPlaceID), GetSceneInfo.GetPosition(SceneID)) * say.distance_para / 100.0f;
            transform.Find("Distation").gameObject.SetActive(true);
            transform.Find("Distation/Desc").GetComponent<Text>().text = dist.ToString("f1") + "km";
        } else
        {
            transform.Find("Distation/Desc").GetComponent<Text>().text = "0.0km";
        }

        //设置通过条件
        Transform passConTran = transform.Find("PassCondition");
        // Scenes 1000 and 101 hide the pass-condition block entirely.
        if (SceneID != 1000 && SceneID != 101)
        {
            // A first mark_event of 0 means the scene has one free-text condition in
            // mark_event_desc[0] instead of a list.
            if(say.mark_event[0] == 0)
            {
                passConTran.Find("Info").gameObject.SetActive(false);
                passConTran.Find("Null").GetComponent<Text>().text = DescFormat.GetDesc(say.mark_event_desc[0]);
            } else
            {
                passConTran.Find("Null").GetComponent<Text>().text = string.Empty;
                passConTran.Find("Info").gameObject.SetActive(true);
                passConTran.gameObject.SetActive(true);

                passConTran.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(165);

                List<string> PassConList = PassCondtionString();
                for (int i = 0; i < PassConList.Count; i++)
                {
                    // Info rows are looked up as "1" to "4", so list entries beyond the fourth are
                    // not shown.
                    if(i < 4)
                    {
                        passConTran.Find("Info/" + (i + 1)).GetComponent<Text>().text = PassConList[i];

                        // The help icon shows only where mark_event_desc2 holds text other than
                        // "0"; OnClickHelp reads the same array through the row name.
                        if (say.mark_event_desc2[i] != "0")
                        {
                            passConTran.Find("Info/" + (i + 1) + "/Help").gameObject.SetActive(true);
                        } else
                        {
                            passConTran.Find("Info/" + (i + 1) + "/Help").gameObject.SetActive(false);
                        }
                    }
                }

                // Rows past the list length are blanked and their help icons hidden.
                for (int i = PassConList.Count; i < 4; i++)
                {
                    passConTran.Find("Info/" + (i + 1)).GetComponent<Text>().text = string.Empty;
                    passConTran.Find("Info/" + (i + 1) + "/Help").gameObject.SetActive(false);
                }
            }
        } else
        {
            passConTran.gameObject.SetActive(false);
        }

        //设置按钮文字
        if (LoadPanel.PanelIsActive("SceneMapPanel"))
        {
            Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        } else
        {
            if(hero.MoveState.StartPlaceID == SceneID)
            {
                Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(166);
            } else
            {
                Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
            }
        }


        //添加点击监听事件
        Btn.onClick.AddListener(OnClickBtn);
    }

    public Vector3 GetGuidePosition(int GuideID)
    {
        // Guide IDs 42 and 43 point at their own buttons. Any other ID falls back to the main
        // button, or to a fixed vector when that button is null.
        if(GuideID == 42)
        {
            return Guild_42.transform.position;
        }
        if (GuideID == 43)
        {
            return Guild_43.transform.position;
        }
        if (Btn != null)
        {
            return Btn.transform.position;
        } else
        {
            return new Vector3(-20000,-1000);
        }
    }

    /// <summary>
    /// 关卡通过条件字符串
    /// </summary>
    /// <returns></returns>
    List<string> PassCondtionString()
    {
        List<string> Strlist = new List<string>();

        CSV.instance_def say = CSV.instance_def.Get(DestinationSceneID);

        ExplorationSchedule playerExp = PlayerData.Me.GetexplorationSchedule();

        //添加关卡开放条件
        if (say.mark_event[0] == 0)
        {
            Strlist.Add(DescFormat.GetDesc(say.mark_event_desc[0]));
        } else
        {
            // Each condition is numbered from 1, so index 0 starts with "1、". It gets one stock
            // suffix when its event ID is among the player's passed events; otherwise it gets
            // another suffix and is wrapped in a red color tag.
            for (int i = 0; i < say.mark_event.Length; i++)
            {
                if (playerExp.PassEventID.Contains(say.mark_event[i]))
                {
                    Strlist.Add(DescFormat.GetDesc("" + (i + 1) +"、" + say.mark_event_desc[i] )+ DescFormat.GetWorldStockDesc(544));
                } else
                {
                    Strlist.Add("<color=#ab0e0e>" + DescFormat.GetDesc("" + (i + 1) + "、" + say.mark_event_desc[i]) + DescFormat.GetWorldStockDesc(545) +"</color>");
                }
            }
        }

        return Strlist;
    }

    /// <summary>
    /// 点击确定按钮
    /// </summary>
    void OnClickBtn()
    {
        if (!LoadPanel.PanelIsActive("SceneMapPanel"))
        {
            //判断panel是否为当前地点
            if (hero.MoveState.StartPlaceID == DestinationSceneID)
            {

               // At scene 1000, once world time is past the stored NextHappenTime, a hint panel
               // opens instead of the jump.
               if(DestinationSceneID == 1000)
                {
                    WorldBaseInfo mWInfo = PlayerData.Me.GetWorldInfo();
                    HomeInvasionInfo hInfo = PlayerData.Me.GethomeInvasion();
                    if(mWInfo.TheWorldTimeLong > long.Parse(hInfo.NextHappenTime))
                    {
                        LoadPanel.AddPanel("JumpHomeInvasionHintPanel");
                        
                    } else
                    {
                        MapJumpModule.MapJump(DestinationSceneID);
                    }
                } else
                {
                    MapJumpModule.MapJump(DestinationSceneID);
                }

                // The panel closes after either the jump or the hint.
                LoadPanel.ClosePanel(gameObject.name);
            }
            else
            {
                LoadPanel.ClosePanel(gameObject.name);
                Hero.SetMoveDestination(DestinationSceneID);
            }
        }
        else
        {
            LoadPanel.ClosePanel(gameObject.name);
        }
        // Called on every path after the button's action; its return value is not used here.
        ListenMouseClick.Me.GetButtonIsCanClick();
    }

    void OnClickGuildBtn()
    {
        // Only calls GetButtonIsCanClick; the result is not used.
        ListenMouseClick.Me.GetButtonIsCanClick();
    }

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    void OnClickRet()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.ClosePanel(gameObject.name);
            Hero.SetPlayerState(PlayerState.None);
        }

    }

    public void OnClickHelp(GameObject btn)
    {
        CSV.instance_def say = CSV.instance_def.Get(DestinationSceneID);
        LoadPanel.AddPanel("ShowHintInfoPanel");
        // The help button's parent is an Info row named "1" to "4", so that name minus one indexes
        // mark_event_desc2 for the scene set in Init.
        ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(689), DescFormat.GetDesc(say.mark_event_desc2[int.Parse(btn.transform.parent.name) - 1]));

    }
}
