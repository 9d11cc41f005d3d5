/*
 * Shows the dialog for island places -23, -24 and -25. Init picks a message and stores in
 * clickType what the confirm button does, based on recorded boss kills, the island-arrival flags
 * and the hero's current place. clickType 1 and 3 close the panel, while 2 starts travel if the
 * backpack holds item 10067 of type 1. The first arrival at -23 or -25 sets that island's arrival
 * flag and switches on a schedule flag; other arrivals may close this panel and open
 * IslandArriveHintPanel. Layout "1" is the normal dialog, and layout "2" is used only on the first
 * arrival at -25.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class Chapter2IslandPanel : MonoBehaviour {

	Text DescText;
	Button RetBtn;
	Button TrueBtn;
	int DestinationPlaceID;
	ExplorationSchedule ThisExplorationSchedule;
	HeroInfo hero;

	/// <summary>
	/// Tells OnClickTrueBtn what to do; it starts at 1 and keeps its last value for place IDs that
	/// Init does not handle.
	/// </summary>
	int clickType = 1;

	static Chapter2IslandPanel me;
	public static Chapter2IslandPanel Me
	{
		get
		{
			return me;
		}
	}
	
	void Awake()
	{
		me =this;

		hero = PlayerData.Me.GetHero();
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
		DescText = transform.Find("1/Desc").GetComponent<Text>();
		RetBtn = transform.Find("1/Ret").GetComponent<Button>();
		TrueBtn = transform.Find("1/True").GetComponent<Button>();
	}

	// Use this for initialization
	void Start () 
	{
		RetBtn.onClick.AddListener(OnClose);
		TrueBtn.onClick.AddListener(OnClickTrueBtn);
		// Both layouts' confirm buttons go to the same handler.
		transform.Find("2/True").GetComponent<Button>().onClick.AddListener(OnClickTrueBtn);
	}

	public void Init(int PlaceID)
	{
		DestinationPlaceID = PlaceID;
		// Place IDs map to land rows by -PlaceID - 21: -23 reads row 2, -24 row 3 and -25 row 4.
		land data = land.Get(-PlaceID - 21);
		transform.Find("1/Title").GetComponent<Text>().text = DescFormat.GetDesc(data.res_name);
		transform.Find("1/Icon").GetComponent<Image>().sprite = LoadSprite.GetMapElement("" + data.res_id);

		transform.Find("1").gameObject.SetActive(true);
		transform.Find("2").gameObject.SetActive(false);
		// Each island branch checks in order: boss not yet killed (1013 for -23, 1014 for -24 and
		// -25), hero elsewhere and not yet arrived, hero standing on the place, and all other
		// cases.
		if(PlaceID == -23)
		{
			if(!ThisExplorationSchedule.KillBossID.Contains(1013))
			{
				clickType = 1;
				DescText.text = DescFormat.GetWorldStockDesc(952);
				TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
			}
			else if(hero.MoveState.StartPlaceID != PlaceID && !ThisExplorationSchedule.IsArriveIsland_1)
			{
				clickType = 2;
				DescText.text = DescFormat.GetWorldStockDesc(953);
				TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(975);
			}
			else if(hero.MoveState.StartPlaceID == PlaceID)
			{
				clickType = 3;
				// The first arrival marks the island and turns on IsStartSpectrum; later arrivals
				// replace this dialog with IslandArriveHintPanel.
				if(!ThisExplorationSchedule.IsArriveIsland_1)
				{
					ThisExplorationSchedule.IsArriveIsland_1 = true;
					PlayerData.Me.GetexplorationSchedule().IsStartSpectrum = true;
					DescText.text = DescFormat.GetWorldStockDesc(954);
					TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(975);
				}
				else
				{
					LoadPanel.ClosePanel(gameObject);
					LoadPanel.AddPanel("IslandArriveHintPanel");
				}
			}
			else
			{
				clickType = 2;
				DescText.text = DescFormat.GetWorldStockDesc(953);
				TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(975);
			}
		}
		else if(PlaceID == -24)
		{
			if(!ThisExplorationSchedule.KillBossID.Contains(1014))
			{
				clickType = 1;
				DescText.text = DescFormat.GetWorldStockDesc(952);
				TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
			}
			else if(hero.MoveState.StartPlaceID != PlaceID && !ThisExplorationSchedule.IsArriveIsland_2)
			{
				clickType = 2;
				DescText.text = DescFormat.GetWorldStockDesc(953);
				TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(975);
			}
			else if(hero.MoveState.StartPlaceID == PlaceID)
			{
				clickType = 3;
				LoadPanel.ClosePanel(gameObject);
				LoadPanel.AddPanel("IslandArriveHintPanel");
			}
			else
			{
				clickType = 2;
				DescText.text = DescFormat.GetWorldStockDesc(953);
				TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(975);
			}
		}
		else if(PlaceID == -25)
		{
			if(!ThisExplorationSchedule.KillBossID.Contains(1014))
			{
				clickType = 1;
				DescText.text = DescFormat.GetWorldStockDesc(952);
				TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
			}
			else if(hero.MoveState.StartPlaceID != PlaceID && !ThisExplorationSchedule.IsArriveIsland_2)
			{
				clickType = 2;
				DescText.text = DescFormat.GetWorldStockDesc(963);
				TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(975);
			}
			else if(hero.MoveState.StartPlaceID == PlaceID)
			{
				clickType = 3;
				if(!ThisExplorationSchedule.IsArriveIsland_2)
				{
					ThisExplorationSchedule.IsArriveIsland_2 = true;
					PlayerData.Me.GetexplorationSchedule().IsStartEnergyDetectoin = true;
					transform.Find("1").gameObject.SetActive(false);
					transform.Find("2").gameObject.SetActive(true);
					string desc = DescFormat.GetWorldStockDesc(964) + "\n" + DescFormat.GetWorldStockDesc(965);
					string title = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(966) + "</color>";
					// Spaces become non-breaking spaces so the UI Text does not wrap lines at
					// them.
					if(desc.Contains(" "))
					{
						desc = desc.Replace(" ", "\u00A0");
					}
					transform.Find("2/Desc").GetComponent<Text>().text = desc;
					transform.Find("2/Hint").GetComponent<Text>().text = title;
					transform.Find("2/True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(975);
				}
				else
				{
					LoadPanel.ClosePanel(gameObject);
				}

			}
			else
			{
				// For -25, a hero elsewhere after arrival gets the closing message 952 instead of
				// a travel offer, unlike -23 and -24.
				clickType = 1;
				DescText.text = DescFormat.GetWorldStockDesc(952);
				TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
			}
		}
	}
	
	void OnClose()
	{
		LoadPanel.ClosePanel(gameObject);
	}

	void OnClickTrueBtn()
	{
		if(clickType == 1)
		{
			LoadPanel.ClosePanel(gameObject);
		}
		else if(clickType == 2)
		{
			// Travel only checks that at least one item of type 1 with ID 10067 is owned and does
			// not remove it; without the item, hint 976 is shown and the panel stays open.
			if(BackpackModule.GetPropNum(1, 10067) > 0)
			{
				Hero.SetMoveDestination(DestinationPlaceID);
				LoadPanel.ClosePanel(gameObject);
			}
			else
			{
				GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(976));
			}
		}
		else
		{
			LoadPanel.ClosePanel(gameObject);
		}
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}
