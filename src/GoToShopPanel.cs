/*
 * Offers to open the shop when diamonds run short. Start fills the texts and wires the buttons.
 * Yes closes this panel, opens ShopPanel and initializes it; No only closes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Too few diamonds: offers to open the shop.
/// </summary>
public class GoToShopPanel : MonoBehaviour
{
	void Start()
	{
		Button TrueBtn = transform.Find("True").GetComponent<Button>();
		Button FalseBtn = transform.Find("False").GetComponent<Button>();
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(689);
		transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2006);
		TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
		FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
		TrueBtn.onClick.AddListener(OnClickTrue);
		FalseBtn.onClick.AddListener(OnClose);
	}

	void OnClickTrue()
	{
		LoadPanel.ClosePanel(name);
		LoadPanel.AddPanel("ShopPanel");
		// ShopPanel.Me must already be set when AddPanel returns, or this call fails.
		ShopPanel.Me.Init(1, 1);
	}

	void OnClose()
	{
		LoadPanel.ClosePanel(name);
	}
}
