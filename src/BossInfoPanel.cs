/*
 * Shows a boss's name, description and picture, with one action that depends on where the hero is.
 * Boss locations are the negative of the boss id, so the hero stands at the boss when
 * MoveState.StartPlaceID equals -BossID. In that case the button starts a fight; otherwise it
 * makes the boss the movement target.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossInfoPanel : MonoBehaviour
{
		public static BossInfoPanel Me {
				get {
						return ms_me;
				}
		}

		ExplorationSchedule ThisExplorationSchedule;
		WorldBaseInfo winfo;
		HeroInfo hero;
		private static BossInfoPanel ms_me;
		Text titleText;
		Text DescText;
		Image BossIcon;
		Button TrueBtn;
		Button LookAttribBtn;
		Button RetBtn;
		int ThisBossID;

		void Awake ()
		{
				ms_me = this;
				hero = PlayerData.Me.GetHero ();
				winfo = PlayerData.Me.GetWorldInfo ();
				ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule ();
				titleText = transform.Find ("Title").GetComponent<Text> ();
				DescText = transform.Find ("Desc").GetComponent<Text> ();
				BossIcon = transform.Find ("Icon").GetComponent<Image> ();
				RetBtn = transform.Find ("Ret").GetComponent<Button> ();
				TrueBtn = transform.Find ("Button").GetComponent<Button> ();
				LookAttribBtn = transform.Find ("LookAttrib").GetComponent<Button> ();

		}

		void Start ()
		{
				TrueBtn.onClick.AddListener (OnClickBtn);
				RetBtn.onClick.AddListener (OnClickRet);
				LookAttribBtn.onClick.AddListener (OnClickAttrib);
		}

		public void Init (int BossID)
		{
				ThisBossID = BossID;
				CSV.monster_riddle_def bossInfo = CSV.monster_riddle_def.Get (BossID);
				titleText.text = DescFormat.GetDesc (bossInfo.monster_name);
				DescText.text = DescFormat.GetDesc (bossInfo.monster_desc);
				BossIcon.sprite = LoadSprite.GetBossPicture (bossInfo.res_id);
				BossIcon.SetNativeSize ();
				// At bosses 1012 to 1016 this panel hands over to Chapter2BossInfoPanel and closes
				// itself. The lines after still run on the closing panel.
				if (hero.MoveState.StartPlaceID == -BossID) { 
						if (BossID >= 1012 && BossID <= 1016) {
								LoadPanel.AddPanel ("Chapter2BossInfoPanel");
								Chapter2BossInfoPanel.Me.Init (BossID);
								LoadPanel.ClosePanel (gameObject);
						}
						TrueBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (268);//"挑战";
				} else {
						TrueBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (167);//"前往";
				}

				LookAttribBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (827);

		}

		void OnClickBtn ()
		{
				if (hero.MoveState.StartPlaceID == -ThisBossID) {
						//我在这个地点，，在这里挑战
						//开始战斗
						MonsterInfo minfo = Monster.CreateMonster (ThisBossID, 0, true);
						// The monster is flagged as a boss before SkillSetPanel receives it, and
						// this panel closes once that panel is set up.
						minfo.IsBoss = true;
						LoadPanel.AddPanel ("SkillSetPanel");
						SkillSetPanel.Me.Init (minfo, 0, false, false, FightType.其他);
						LoadPanel.ClosePanel (name);

				} else {
						//在其他地点，，导航去这个地点
						Hero.SetPlayerState (PlayerState.None);
						// Player state is cleared just before the new destination is set.
						Hero.SetMoveDestination (-ThisBossID);
						LoadPanel.ClosePanel (name);
				}
		}

		void OnClickAttrib ()
		{
				LoadPanel.AddPanel ("MonsterInfoPanel");
				// Opens a monster details panel over this one with a freshly created monster; this
				// panel stays open.
				MonsterInfoPanel.Me.Init (Monster.CreateMonster (ThisBossID, 0, true));
		}
	
		void OnClickRet ()
		{
				LoadPanel.ClosePanel (name);
		}
}
