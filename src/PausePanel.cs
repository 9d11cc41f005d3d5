/*
 * Pause overlay that shows the hint image for the current language and, when Play is pressed,
 * resumes game time and closes itself.
 */
using UnityEngine.UI;
using UnityEngine;
public class PausePanel : MonoBehaviour 
{ Button PlayBtn;

#region UnityFunction
    GameSystem GSystem;

	// Use this for initialization
	void Start () 
	{
        GSystem = PlayerData.Me.GetGSystem();
        
        // Of ImageHint_0 to ImageHint_2, only the one matching GSystem.language is active; a
        // language outside 0 to 2 hides all three.
        for (int i = 0; i < 3; ++i)
        {
            if (i==GSystem.language)
            {
                base.transform.Find("ImageHint_" + i).gameObject.SetActive(true);
            }
            else
            {
                base.transform.Find("ImageHint_" + i).gameObject.SetActive(false);
            }
        }
        
		PlayBtn = base.transform.Find("Play").GetComponent<Button>();
		PlayBtn.onClick.AddListener(OnClickPlay);
	}
    void OnClickPlay()
    {
        TimeSchedule.Me.SetIsTimeOut(false);
        LoadPanel.ClosePanel(base.name);
    }
	// Update is called once per frame
	void Update () 
	{
	
	}

	#endregion
}
