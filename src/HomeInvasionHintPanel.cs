using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Home invasion notice: the raid under way (Init), a lost raid with the items it took (InitFail)
/// or a won raid (InitWin).
/// </summary>
public class HomeInvasionHintPanel : MonoBehaviour
{
	static HomeInvasionHintPanel ms_me;
	public static HomeInvasionHintPanel Me
	{
		get { return ms_me; }
	}

	Text TitleText;
	Text DescText;
	Button TrueBtn;
	Button LookBtn;
	HomeInvasionInfo homeInvasion;

	void Awake()
	{
		ms_me = this;
		homeInvasion = PlayerData.Me.GethomeInvasion();
		TitleText = transform.Find("Title").GetComponent<Text>();
		DescText = transform.Find("Desc").GetComponent<Text>();
		TrueBtn = transform.Find("True").GetComponent<Button>();
		LookBtn = transform.Find("Look").GetComponent<Button>();
	}

	void Start()
	{
		TrueBtn.onClick.AddListener(OnClickTrue);
		LookBtn.onClick.AddListener(OnClickLook);
	}

	/// <summary>
	/// The raid under way: time left and monsters still standing.
	/// </summary>
	public void Init()
	{
		TitleText.text = DescFormat.GetWorldStockDesc(2007);
		string desc;
		if (homeInvasion.InvasionIsHappen)
		{
			long RestTime = long.Parse(homeInvasion.HappenTime) + homeInvasion.ContinueTime * 3600 - PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
			int MonsterNum = 0;
			List<MonsterInfo> MonsterList = PlayerData.Me.GetHomeInvasionMonster();
			for (int i = 0; i < MonsterList.Count; i++)
			{
				if (MonsterList[i].Hp > 0)
				{
					MonsterNum++;
				}
			}
			desc = string.Format(DescFormat.GetWorldStockDesc(2008),
				MonsterNum, TimeFormat.GetTimeFormat_2(RestTime > 0 ? RestTime : 0, "时分", string.Empty));
		}
		else
		{
			long NextTime = long.Parse(homeInvasion.NextHappenTime) - PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
			desc = string.Format(DescFormat.GetWorldStockDesc(2009),
				TimeFormat.GetTimeFormat_2(NextTime > 0 ? NextTime : 0, "时分", string.Empty));
		}
		DescText.text = desc;
		TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
		LookBtn.gameObject.SetActive(true);
	}

	/// <summary>
	/// The raid was lost: the invaders carry off part of the backpack.
	/// </summary>
	public void InitFail()
	{
		TitleText.text = DescFormat.GetWorldStockDesc(2010);
		DescText.text = DescFormat.GetWorldStockDesc(2011) + "\n" + HomeInvasionModule.PropLoss(0f);
		TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
		LookBtn.gameObject.SetActive(false);
	}

	public void InitWin()
	{
		TitleText.text = DescFormat.GetWorldStockDesc(2012);
		DescText.text = DescFormat.GetWorldStockDesc(2013);
		TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
		LookBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// Guide step 102 points at the picture button, 104 at the confirm button, and 112 at the
	/// confirm button of the raid's outcome.
	/// </summary>
	public Vector3 GetGuidePosition(int GuideID)
	{
		Transform Target = null;
		if (GuideID == 102)
		{
			Target = LookBtn.transform;
		}
		else if (GuideID == 104 || GuideID == 112)
		{
			Target = TrueBtn.transform;
		}
		if (Target != null && Target.gameObject.activeSelf)
		{
			return Target.position;
		}
		return new Vector3(-20000, -1000);
	}

	void OnClickLook()
	{
		if (ListenMouseClick.Me.GetButtonIsCanClick())
		{
			LoadPanel.AddPanel("DisplayImagePanel");
			DisplayImagePanel.Me.Init(LoadSprite.GetHomeSkin(PlayerData.Me.GetTHisSkinInfo().HomeSkinID));
		}
	}

	/// <summary>
	/// While a raid is on, confirming goes home to defend it.
	/// </summary>
	void OnClickTrue()
	{
		if (ListenMouseClick.Me.GetButtonIsCanClick())
		{
			if (LookBtn.gameObject.activeSelf && PlayerData.Me.GetHero().MoveState.MapID != (int)CSV.maps.HomeMap)
			{
				MapJumpModule.MapJump((int)CSV.maps.HomeMap);
			}
			LoadPanel.ClosePanel(name);
		}
	}
}
