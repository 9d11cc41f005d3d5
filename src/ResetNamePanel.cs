/*
 * Lets the player change the nickname stored in their BossOfWorld record. Start shows the current
 * name, or a fallback text. OnClickTrueBtn checks the input and the network, opens LoadingPanel
 * and asks ServicesDataMethod to update the name. The result comes back through the public Finish,
 * which other code reaches via the static Me set in Awake. Finish closes the loading panel and
 * this one and reports the result; on success it also requests the rank list and opens
 * LoadingPanel again.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts.NetServices;

public class ResetNamePanel : MonoBehaviour
{
    Text TitleText;
    Text NowName;
    Text NewNameTitle;
    InputField NewNameInput;
    Text HintText;
    Button RetBtn;
    Button TrueBtn;
    
    BossOfWorld ThisBossOfWorld;

    /// <summary>
    /// Holds the last instance to run Awake; closing the panel does not clear it.
    /// </summary>
    static ResetNamePanel ms_me;
    public static ResetNamePanel Me
    {
        get
        {
            return ms_me;
        }
    }

    void Awake()
    {
        ms_me = this;

        ThisBossOfWorld = PlayerData.Me.GetBossOfWorld();

        TitleText = transform.Find("Title").GetComponent<Text>();
        NowName = transform.Find("T1").GetComponent<Text>();
        NewNameTitle = transform.Find("T2").GetComponent<Text>();
        NewNameInput = transform.Find("NameInputField").GetComponent<InputField>();
        HintText = transform.Find("Hint").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
    }

	void Start ()
    {
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
        RetBtn.onClick.AddListener(OnClose);
        TitleText.text = DescFormat.GetWorldStockDesc(1330);
        NowName.text = DescFormat.GetWorldStockDesc(1331) + "  ";
        // A null or empty name shows the fallback description instead.
        if (ThisBossOfWorld.MyName != null && ThisBossOfWorld.MyName != string.Empty)
        {
            NowName.text += ThisBossOfWorld.MyName;
        }
        else
        {
            NowName.text += DescFormat.GetWorldStockDesc(1336);
        }

        NewNameTitle.text = DescFormat.GetWorldStockDesc(1332);
        HintText.text = DescFormat.GetWorldStockDesc(1333);
        
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1330);
    }

    void OnClickTrueBtn()
    {
        if (NewNameInput.text.Length == 0)
        {
            GameHintPanel.Me.InitSuspension("请检查输入");
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(498));
        }
        else
        {
            // The loading panel stays open until Finish closes it.
            LoadPanel.AddPanel("LoadingPanel");
            ServicesDataMethod.Me.updateNickName(NewNameInput.text);
        }
    }

	public void Finish (int code) 
    {
        LoadPanel.ClosePanel("LoadingPanel");
        // Code 10000 counts as success, and the rank list id comes from the first
        // Boss_of_World_def entry.
        if (code == 10000)
        {
            LoadPanel.ClosePanel(gameObject);
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1344));
            ServicesDataMethod.Me.GetRankList(CSV.Boss_of_World_def.Get(1).rank_list_id);
            //加载Loading
            LoadPanel.AddPanel("LoadingPanel");
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1353));
            LoadPanel.ClosePanel(gameObject);
            // Codes 11048 and 11049 each add a detail panel with their own description. Any other
            // failure code only shows the generic hint.
            if (code == 11048)
            {
                LoadPanel.AddPanel("ShowHintInfoPanel");
                ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(689), DescFormat.GetWorldStockDesc(1351), true);
            }
            else if (code == 11049)
            {
                LoadPanel.AddPanel("ShowHintInfoPanel");
                ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(689), DescFormat.GetWorldStockDesc(1352), true);
            }
        }
    }
    
    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    void Update ()
    {
	
	}
}
