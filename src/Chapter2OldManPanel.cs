/*
 * Runs the dialog with character 1015 in two stages, tracked by IsHaveTalkWithOldMan in the
 * exploration schedule. The first confirm sets that flag and redraws the panel with the
 * character's description. After that, a hero whose start place is -1015 sees label 17 and is sent
 * to move to -1015. Any other hero sees label 167 and gets a fight against monster 1015 through
 * SkillSetPanel. Init runs from Start, so the panel needs no outside setup.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class Chapter2OldManPanel : MonoBehaviour {

	Text TitleText;
	Text DescText;
	Image IconImage;
	Button RetBtn;
	Button TrueBtn;
	int StoneID;
	ExplorationSchedule ThisExplorationSchedule;
	HeroInfo hero;

	static Chapter2OldManPanel me;
	public static Chapter2OldManPanel Me
	{
		get
		{
			return me;
		}
	}

	void Awake()
	{
		me =this;

		TitleText = transform.Find("Title").GetComponent<Text>();
		DescText = transform.Find("Desc").GetComponent<Text>();
		IconImage = transform.Find("Icon").GetComponent<Image>();
		RetBtn = transform.Find("Ret").GetComponent<Button>();
		TrueBtn = transform.Find("True").GetComponent<Button>();

		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
		hero = PlayerData.Me.GetHero();
	}

	// Use this for initialization
	void Start () 
	{
		RetBtn.onClick.AddListener(OnClose);
		TrueBtn.onClick.AddListener(OnClickTrueBtn);

		Init();
	}

	void Init()
	{
		monster_riddle_def data = monster_riddle_def.Get(1015);
		TitleText.text = DescFormat.GetDesc(data.monster_name);
		
		if(!ThisExplorationSchedule.IsHaveTalkWithOldMan)
		{
			DescText.text = DescFormat.GetWorldStockDesc(969);
			TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
		}
		else
		{
			DescText.text = DescFormat.GetDesc(data.monster_desc);
			if(hero.MoveState.StartPlaceID == -1015)
			{
				TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(17);
			}
			else
			{
				TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
			}
		}
	}

	void OnClickTrueBtn()
	{
		if(!ThisExplorationSchedule.IsHaveTalkWithOldMan)
		{
			ThisExplorationSchedule.IsHaveTalkWithOldMan = true;
			// Running Init again swaps the text and button label to the second stage without
			// closing the panel.
			Init();
		}
		else
		{
			if(hero.MoveState.StartPlaceID == -1015)
			{
				Hero.SetMoveDestination(-1015);
				LoadPanel.ClosePanel(gameObject);
			}
			else
			{
				// A new MonsterInfo for 1015 is built on each click and handed to SkillSetPanel
				// with the generic fight type.
				MonsterInfo minfo = Monster.CreateMonster(1015, 0, true);
				LoadPanel.AddPanel("SkillSetPanel");
				SkillSetPanel.Me.Init(minfo, 0, false, false, FightType.其他);
			}
			LoadPanel.ClosePanel(gameObject);
		}
	}
	
	void OnClose()
	{
		LoadPanel.ClosePanel(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
