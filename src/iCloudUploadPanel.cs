/*
 * Each button starts a transfer through IAPExample and disables both buttons behind a waiting
 * hint. The iOS side later calls GetUploadCallBack or DownFileCallBack on the panel held in Me.
 * These re-enable the buttons and show the result, and a successful download also reloads the
 * saves.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// iCloud copy of the saves: upload them, or download and load them. The iOS side answers through
/// IAPExample.
/// </summary>
public class iCloudUploadPanel : MonoBehaviour
{
	static iCloudUploadPanel ms_me;
	public static iCloudUploadPanel Me
	{
		get { return ms_me; }
	}

	Button UploadBtn;
	Button DownBtn;
	Text HintText;

	void Awake()
	{
		// Set in Awake, before Start, so the panel can be reached as soon as it exists; a later
		// panel replaces it.
		ms_me = this;
		UploadBtn = transform.Find("Upload").GetComponent<Button>();
		DownBtn = transform.Find("Down").GetComponent<Button>();
		HintText = transform.Find("Hint").GetComponent<Text>();
	}

	void Start()
	{
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(519);
		UploadBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2024);
		DownBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2025);
		HintText.text = string.Empty;
		UploadBtn.onClick.AddListener(OnClickUpload);
		DownBtn.onClick.AddListener(OnClickDown);
		transform.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClose);
	}

	void OnClickUpload()
	{
		// The slot being played is written first, so the copy is up to date.
		MainApp.Me.SaveFile();
		// Both buttons stay off until a callback turns them back on, so they cannot start a second
		// transfer meanwhile.
		SetBtnState(false);
		IAPExample.Me.FileToiCloud();
	}

	void OnClickDown()
	{
		SetBtnState(false);
		IAPExample.Me.DownForiCloud();
	}

	void SetBtnState(bool state)
	{
		UploadBtn.interactable = state;
		DownBtn.interactable = state;
		HintText.text = state ? string.Empty : DescFormat.GetWorldStockDesc(2026);
	}

	public void GetUploadCallBack(bool IsSuc)
	{
		// SetBtnState(true) clears the hint first; the result text set on the next line replaces
		// it.
		SetBtnState(true);
		HintText.text = IsSuc ? DescFormat.GetWorldStockDesc(2027) : DescFormat.GetWorldStockDesc(2028);
	}

	public void DownFileCallBack(bool IsSuc)
	{
		SetBtnState(true);
		if (IsSuc)
		{
			// Only a successful download reloads the saves; on failure the data in memory is left
			// as it was.
			PlayerData.Me.ReLoadFile();
			HintText.text = DescFormat.GetWorldStockDesc(2029);
		}
		else
		{
			HintText.text = DescFormat.GetWorldStockDesc(2030);
		}
	}

	void OnClose()
	{
		LoadPanel.ClosePanel(name);
	}
}
