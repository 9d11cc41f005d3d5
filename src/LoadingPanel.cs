/*
 * Loading overlay that animates up to five trailing dots every half second. After 60 seconds it
 * shows a timeout message, and only then can OnClose dismiss it together with the fight and
 * recovery panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanel : MonoBehaviour {
    private Text Desc;
    private string PointDesc = "";
    private float PointST;

    private float WaitST;

    private bool IsFail;

    void Start () {
        WaitST = Time.time;
        Desc = transform.Find("Text").GetComponent<Text>();
        Desc.text = DescFormat.GetWorldStockDesc(1294)+PointDesc;
    }

    public void OnClose()
    {
        if(IsFail)
        {
            LoadPanel.ClosePanel(gameObject);
            LoadPanel.ClosePanel("BossOfWorldFightPanel");
            LoadPanel.ClosePanel("RecoveryTimesPanel");
        }
    }
	
	void Update () {
        if (Time.time - PointST > 0.5f)
        {
            Desc.text = DescFormat.GetWorldStockDesc(1294) + PointDesc;
            if (PointDesc == ".....")
            {
                PointDesc = "";
            }
            else
            {
                PointDesc += ".";
            }

            PointST = Time.time;
        }

        // This check runs after the dot update, so once 60 seconds have passed the timeout text
        // wins every frame.
        if(Time.time - WaitST > 60)
        {
            IsFail = true;
            Desc.text = "连接超时";
        }
    }
}
