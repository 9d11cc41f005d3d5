/*
 * Shows a boss's name, description and picture from monster_riddle_def for the ID passed to Init,
 * with buttons to return, fight or view attributes. Fight and attributes each build a fresh
 * MonsterInfo from BossID through Monster.CreateMonster. Fight hands it to SkillSetPanel and
 * closes this panel, while attributes opens MonsterInfoPanel on top of it.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class Chapter2BossInfoPanel : MonoBehaviour {

	Text TitleText;
	Text DescText;
	Button RetBtn;
	Button FightBtn;
	Button AttribBtn;
	Image IconImage;

	int BossID;

	static Chapter2BossInfoPanel me;
	public static Chapter2BossInfoPanel Me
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
		RetBtn = transform.Find("Ret").GetComponent<Button>();
		FightBtn = transform.Find("Fight").GetComponent<Button>();
		AttribBtn = transform.Find("AttribBtn").GetComponent<Button>();
		IconImage = transform.Find("Icon").GetComponent<Image>();
	}

	// Use this for initialization
	void Start () 
	{
		RetBtn.onClick.AddListener(OnClose);
		FightBtn.onClick.AddListener(OnClickFight);
		AttribBtn.onClick.AddListener(OnClickAttrib);
	}

	public void Init(int id)
	{
		BossID = id;

		monster_riddle_def data = monster_riddle_def.Get(BossID);
		TitleText.text = DescFormat.GetDesc(data.monster_name);
		DescText.text = DescFormat.GetDesc(data.monster_desc);
		FightBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(268);
		AttribBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(827);
		
		IconImage.sprite = LoadSprite.GetBossPicture(BossID);
		// SetNativeSize resizes the image to its sprite's own pixel size, so each boss picture
		// keeps its source dimensions.
		IconImage.SetNativeSize();
		transform.Find("Hint").GetComponent<Text>().text = "";
		// Boss 1012 has no attribute button: it is hidden, the fight button is moved to x 0 while
		// keeping its height, and hint text 1043 is shown.
		if(BossID == 1012)
		{
			AttribBtn.gameObject.SetActive(false);
			FightBtn.transform.localPosition = new Vector3(0, FightBtn.transform.localPosition.y);
			transform.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1043);
		}
	}

	void OnClickFight()
	{
		// The monster is created at this point, so the fight always starts from a new MonsterInfo
		// for BossID.
		MonsterInfo minfo = Monster.CreateMonster(BossID, 0, true);

		LoadPanel.AddPanel("SkillSetPanel");
		SkillSetPanel.Me.Init(minfo, 0, false, false, FightType.其他);

		LoadPanel.ClosePanel(name);
	}

	void OnClickAttrib()
	{
		LoadPanel.AddPanel("MonsterInfoPanel");
		MonsterInfoPanel.Me.Init(Monster.CreateMonster(BossID, 0, true));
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
