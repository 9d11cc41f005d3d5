/*
 * A generic yes/no dialog. Awake publishes the instance through Me and caches the widgets, Start
 * wires the two buttons, and Init supplies the message and a callback. Either button calls the
 * callback with true or false, if one was given, and then closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecondaryConfirmationPanel : MonoBehaviour
{
    private static SecondaryConfirmationPanel ms_me;
    private Text TitleText;
    private Text DescText;

    private Button TrueBtn;
    private Button CancelBtn;
    public static SecondaryConfirmationPanel Me
    {
        get { return ms_me; }
    }
    private event SecondaryConfirmationDelegate SecondaryConfirmationEvent;
    // Use this for initialization
    private void Awake()
    {
        // Me points at the most recently awakened instance.
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();

        TrueBtn = transform.Find("True").GetComponent<Button>();
        CancelBtn = transform.Find("Cancel").GetComponent<Button>();
    }
	void Start () {
        TrueBtn.onClick.AddListener(OnClickTrue);
        CancelBtn.onClick.AddListener(OnClickFalse);
    }
    public void Init(string info,SecondaryConfirmationDelegate callback)
    {
        DescText.text = info;
        // Assignment replaces any earlier callback, so only the latest Init's handler runs. With
        // null, both buttons only close the panel.
        SecondaryConfirmationEvent = callback;
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        CancelBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }
    private void OnClickTrue()
    {
        if(SecondaryConfirmationEvent!=null)
        {
            // The callback runs before the close, while the panel still exists.
            SecondaryConfirmationEvent(true);
        }
        LoadPanel.ClosePanel(name);
    }
    private void OnClickFalse()
    {
        if (SecondaryConfirmationEvent != null)
        {
            SecondaryConfirmationEvent(false);
        }
        LoadPanel.ClosePanel(name);
    }
    // Update is called once per frame
    void Update () {
		
	}
}
