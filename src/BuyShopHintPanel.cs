/*
 * Shows a one-button message: Init sets the given text and labels the button with text 111, and
 * pressing the button closes the panel by its object name.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyShopHintPanel : MonoBehaviour {
	
	private static BuyShopHintPanel ms_me;
	public static BuyShopHintPanel Me
	{
		get
		{
			return ms_me;
		}
	}
	
	Text DescText;
	Button TrueBtn;
	
	void Awake()
	{
		ms_me = this;
		
		DescText = transform.Find("Text").GetComponent<Text>();
		TrueBtn = transform.Find("Button").GetComponent<Button>();
	}
	
	// Use this for initialization
	void Start () 
	{
		TrueBtn.onClick.AddListener(OnClose);
	}
	
	public void Init(string Desc)
	{
		DescText.text = Desc;
		
		TrueBtn.transform.Find("Text").GetComponent<Text>().text = 
			DescFormat.GetWorldStockDesc(111);
	}
	
	void OnClose()
	{
		LoadPanel.ClosePanel(name);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
