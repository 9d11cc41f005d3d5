/*
 * Start finds the switches, sliders and return button by child name, sets the sliders from
 * GameSystem's volume strings and wires the handlers. InitText redraws the labels and on marks,
 * and every toggle calls it again after changing GameSystem. Update copies slider moves into
 * GameSystem and tells AudioPanel, the language switch also redraws StartUIPanel and an open
 * MainPanel, and OnClose writes the save before the panel closes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings: music and sound switches, their volumes (read by AudioPanel.SetVolume) and the
/// language. Every change is saved when the panel closes.
/// </summary>
public class SystemPanel : MonoBehaviour
{
	GameSystem GSystem;
	Button MusicBtn;
	Button SoundBtn;
	Button LanguageBtn;
	Button RetBtn;
	Slider MusicSlider;
	Slider SoundSlider;

	void Start()
	{
		GSystem = PlayerData.Me.GetGSystem();
		MusicBtn = transform.Find("Music").GetComponent<Button>();
		SoundBtn = transform.Find("Sound").GetComponent<Button>();
		LanguageBtn = transform.Find("Language").GetComponent<Button>();
		RetBtn = transform.Find("Ret").GetComponent<Button>();
		MusicSlider = transform.Find("MusicVolume").GetComponent<Slider>();
		SoundSlider = transform.Find("SoundVolume").GetComponent<Slider>();

		// float.Parse follows the current culture and throws on text that is not a number, so a
		// bad saved volume stops Start here, before any handler is wired.
		MusicSlider.value = float.Parse(GSystem.MusicVolume);
		SoundSlider.value = float.Parse(GSystem.SoundVolume);

		MusicBtn.onClick.AddListener(OnClickMusic);
		SoundBtn.onClick.AddListener(OnClickSound);
		LanguageBtn.onClick.AddListener(OnClickLanguage);
		RetBtn.onClick.AddListener(OnClose);
		InitText();
	}

	void InitText()
	{
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(529);
		MusicBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2022);
		SoundBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2023);
		LanguageBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc("简体中文#繁體中文");
		// The child Image is the on mark, shown exactly while the matching flag is true.
		MusicBtn.transform.Find("Image").gameObject.SetActive(GSystem.IsOpenMusic);
		SoundBtn.transform.Find("Image").gameObject.SetActive(GSystem.IsOpenSound);
	}

	void OnClickMusic()
	{
		GSystem.IsOpenMusic = !GSystem.IsOpenMusic;
		if (GSystem.IsOpenMusic)
		{
			AudioPanel.Me.PlayAudioMusic();
		}
		else
		{
			AudioPanel.Me.StopAudioMusic();
		}
		InitText();
	}

	void OnClickSound()
	{
		GSystem.IsOpenSound = !GSystem.IsOpenSound;
		// Only the flag flips; nothing is stopped or started here, unlike the music switch.
		InitText();
	}

	/// <summary>
	/// Texts hold one part per language split by '#'; the two languages take turns.
	/// </summary>
	void OnClickLanguage()
	{
		// 0 becomes 1 and any other value becomes 0, so after one click language is always 0 or 1.
		GSystem.language = GSystem.language == 0 ? 1 : 0;
		SetFont.Me.SetNowFont();
		// StartUIPanel and MainPanel are redrawn only when present or open, so no missing panel is
		// touched.
		if (StartUIPanel.Me != null)
		{
			StartUIPanel.Me.Init();
		}
		if (LoadPanel.PanelIsActive("MainPanel"))
		{
			MainPanel.Me.ReSetText();
		}
		InitText();
	}

	void OnClose()
	{
		PlayerData.Me.SaveFile();
		LoadPanel.ClosePanel(name);
	}

	void Update()
	{
		// Volumes are kept as strings in the save.
		if (MusicSlider.value != float.Parse(GSystem.MusicVolume) || SoundSlider.value != float.Parse(GSystem.SoundVolume))
		{
			// Both strings are rewritten when either slider has moved, and before SetVolume runs,
			// because SetVolume reads the new values from them.
			GSystem.MusicVolume = "" + MusicSlider.value;
			GSystem.SoundVolume = "" + SoundSlider.value;
			AudioPanel.Me.SetVolume();
		}
	}
}
