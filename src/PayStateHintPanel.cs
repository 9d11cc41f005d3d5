/*
 * Purchase-progress hint that animates trailing dots until SetIsPayFail is called. After that it
 * shows the failure reason and lets a background tap hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayStateHintPanel : MonoBehaviour{

    static PayStateHintPanel ms_me;

    Text HintText;
    Button BGbtn;
    string DianString = "...";

    /// <summary>
    /// Time of the last dot step. It starts at 0, so the first step comes once Time.time passes
    /// 0.2.
    /// </summary>
    float ST;
    bool IsPayFail = false;
    string FailResion = "";

    public static  PayStateHintPanel Me
    {
        get { return ms_me; }
    }
	 void Awake()
	{
        ms_me = this;
	}
	void Start () 
	{
        HintText = base.transform.Find("Text").GetComponent<Text>();
        BGbtn = base.transform.GetComponent<Button>();
        BGbtn.onClick.AddListener(OnClickBG);
        SetTable();
	}
    /// <summary>
    /// 更改显示在购买进度界面上的提示信息
    /// </summary>
    void SetTable()
    {
        HintText.text = DescFormat.GetWorldStockDesc(628) + DianString;
    }
    /// <summary>
    /// 购买失败就需要提示玩家。
    /// </summary>
    /// <param name="FailInfor"></param>
    public void SetIsPayFail(string FailInfor)
    {
        IsPayFail = true;
        FailResion = FailInfor;
    }
    void SEtFileTable()
    {
        HintText.text = DescFormat.GetWorldStockDesc(629) + FailResion;
    }
    /// <summary>
    /// 点击背景
    /// </summary>
    public void OnClickBG()
    {
        // Before a failure the background tap does nothing, so the panel stays up while a purchase
        // is pending.
        if (IsPayFail)
        {
            base.gameObject.SetActive(false);
        }
    }
	// Update is called once per frame
	void Update () 
	{
        if (!IsPayFail)
        {
            if (Time.time - ST > 0.2f)
            {
                // Dots step every 0.2 seconds: three grow to four and then five, then reset to one
                // and grow again.
                if (DianString.ToCharArray().Length < 5)
                {
                    DianString += ".";
                }
                else
                {
                    DianString = ".";
                }
                SetTable();
                ST = Time.time;
            }
        }
        else
        {
            // Once the purchase has failed, the failure text is rewritten each frame and the dots
            // stop.
            SEtFileTable();
        }
	}
}
