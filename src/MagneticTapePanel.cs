/*
 * Fills a one-button notice panel on Start: four description entries joined by newlines go into
 * the Desc text, and the True button gets its label and closes this panel's game object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class MagneticTapePanel : MonoBehaviour {


	//文本框
	Text DescText;

	//确认按钮
	Button TrueBtn;


	void Start () {

		DescText = transform.Find("Desc").GetComponent<Text>();

		TrueBtn = transform.Find("True").GetComponent<Button>();

		TrueBtn.onClick.AddListener(OnClose);

		Init();
	}

	private void Init(){

		//文本内容
		string str = DescFormat.GetWorldStockDesc(948) + "\n" +
					 DescFormat.GetWorldStockDesc(949) + "\n" +
					 DescFormat.GetWorldStockDesc(950) + "\n" +
					 DescFormat.GetWorldStockDesc(951);

		if(str.Contains(" ")){
			// No-break spaces stop Unity's Text from breaking lines at these spaces.
			str = str.Replace(" ","\u00A0");
		}

		DescText.text = str;

		//确认
		TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

	}



	void OnClose(){

		LoadPanel.ClosePanel(gameObject);
	}




	// Update is called once per frame
	void Update () {
	
	}
}
