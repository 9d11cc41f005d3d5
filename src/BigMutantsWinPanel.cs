/*
 * Shows a result message with one confirm button. In state 1 the first message also names a reward
 * item, and confirming switches to the state 2 message. In state 2, confirming closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigMutantsWinPanel : MonoBehaviour
{
		int state = 2;
		Text DescText;
		Button TrueBtn;

		void Start ()
		{
				DescText = transform.Find ("Desc").GetComponent<Text> ();
				TrueBtn = transform.Find ("True").GetComponent<Button> (); 
				TrueBtn.onClick.AddListener (OnClose);
				Init ();
		}

		void Init ()
		{
				if (state == 1) {
						DescText.text = DescFormat.GetWorldStockDesc (971) + "\n" + DescFormat.GetWorldStockDesc (958) + "\n" + PropModule.GetPropName (4, 13003) + "* 1";
				} else {
						DescText.text = DescFormat.GetWorldStockDesc (972) + "\n" + DescFormat.GetWorldStockDesc (973);
				}

				TrueBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
		}

		void OnClose ()
		{
				if (state == 1) {
						state = 2;
						Init ();
				} else {
						LoadPanel.ClosePanel (gameObject);
				}
		}
}
