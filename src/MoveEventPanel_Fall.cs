/*
 * Shows the result of a fall event: a random line from the event's description list and the
 * attribute losses decoded from its drop. It also applies that drop to the player through
 * DropModule. Awake stores the instance in the static Me, and callers then pass an event ID to
 * Init. Confirm and Ret both close the panel by name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MoveEventPanel_Fall : MonoBehaviour {
    private static MoveEventPanel_Fall ms_me;

    private Text TitleText;
    private Text DescText;
    private Text LossText;
    private Button TrueBtn;
    private Button RetBtn;

    /// <summary>
    /// Holds the instance set in Awake, so Init can be reached right after the panel is loaded.
    /// </summary>
    public static MoveEventPanel_Fall Me {
        get {
            return ms_me;
        }
    }

    void Awake () {
        ms_me = this;
        TitleText = transform.Find ("Title").GetComponent<Text> ();
        DescText = transform.Find ("Desc").GetComponent<Text> ();
        TrueBtn = transform.Find ("True").GetComponent<Button> ();
        RetBtn = transform.Find ("Ret").GetComponent<Button> ();
        LossText = transform.Find ("Loss").GetComponent<Text> ();
    }

    // Use this for initialization
    void Start () {
        TrueBtn.onClick.AddListener (OnClickTrueBtn);
        RetBtn.onClick.AddListener (OnClickRetBtn);
        transform.Find ("Ret").GetComponent<Button> ().onClick.AddListener (OnClickTrueBtn);
    }

    public void Init (int EventID) {
        CSV.instance_event_def IED = CSV.instance_event_def.Get (EventID);
        TitleText.text = DescFormat.GetWorldStockDesc (558);
        // Random.Range with integers excludes the upper bound, so any index from 0 to length-1 can
        // be picked.
        DescText.text = DescFormat.GetDesc (IED.end_ui_disp[Random.Range (0, IED.end_ui_disp.Length)]);

        // A null or empty drop list takes the else branch, which adds text 347 to the description
        // and applies nothing.
        List<string> Prop = DropModule.AnalysisDrop (IED.drop_id);
        LossText.text = DescFormat.GetWorldStockDesc (559);

        if (Prop != null && Prop.Count > 0) {

            string PropDesc = string.Empty;
            for (int i = 0; i < Prop.Count; i++) {
                // Each drop string needs at least three '|' fields in key=value form, and only the
                // part after '=' is used. For example, "a=1|b=5|c=-3" gives type 1, attribute 5
                // and amount -3. A field without '=' throws.
                string[] Arg = Prop[i].Split ('|');
                int PropType = int.Parse (Arg[0].Split ('=') [1]);
                int AttributeIndex = int.Parse (Arg[1].Split ('=') [1]);
                int DropNum = int.Parse (Arg[2].Split ('=') [1]);
                // A negative amount already prints its own minus sign. Otherwise a "-" is added,
                // so 3 and -3 both show as "-3". Entries are joined with no separator.
                if (DropNum < 0)
                    PropDesc += DescFormat.GetDesc (CSV.role_attribute_def.Get (AttributeIndex).attribute_name) + DropNum;
                else
                    PropDesc += DescFormat.GetDesc (CSV.role_attribute_def.Get (AttributeIndex).attribute_name) + "-" + DropNum;
            }
            LossText.text += "\n" + PropDesc;
            // The losses are applied only after the text is built, so a parse error above stops
            // the drop from being applied.
            DropModule.AddDropProp (Prop);
        } else {
            DescText.text += "\n" + DescFormat.GetWorldStockDesc (347);
        }
        TrueBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
    }

    private void OnClickTrueBtn () {
        LoadPanel.ClosePanel (this.name);
    }

    private void OnClickRetBtn () {
        LoadPanel.ClosePanel (this.name);
    }
}
