/*
 * Shows an anti-addiction notice whose text depends on the type passed to Init, and quits the
 * application when its button is pressed. Awake stores the instance as Me and finds the child
 * widgets, so other code can reach the panel and call Init as soon as it exists.
 */
using Assets.Scripts.NetServices;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class AntiAddictionPanel : MonoBehaviour {
    private static AntiAddictionPanel ms_me;
    public static AntiAddictionPanel Me { get { return ms_me; } }

    private Text DescText;
    private Text HintText;
    private Button TrueBtn;

    void Awake()
    {
        ms_me = this;
        DescText = transform.Find("Text").GetComponent<Text>();
        HintText = transform.Find("Hint").GetComponent<Text>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
    }
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClose);
    }
    float ST;
    /// <summary>
    /// Type 1 and type 2 each pick their own description entry, and any other value falls through
    /// to the third entry.
    /// </summary>
    public void Init(int type)
    {
        ST = Time.time;
        if (type==1)
        {
            DescText.text = DescFormat.GetWorldStockDesc(1234);
        }
        else if (type == 2)
        {
            DescText.text = DescFormat.GetWorldStockDesc(1229);
        }
        else
        {
            DescText.text = DescFormat.GetWorldStockDesc(1348);
        }
    }
    private void OnClose()
    {
        Application.Quit();
    }

    float WaitTime = 30;
    void Update() {
       

    }
}
