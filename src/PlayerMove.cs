/*
 * Moves the hero across the map each frame and reacts to what happens on the way. While the hero's
 * move state says it is moving, the position, kept as strings, is stepped toward the destination,
 * written back and copied to this object's local position. Random move events are checked at a
 * quarter, half and three quarters of the trip. On arrival the position snaps to the target and a
 * panel is opened that is chosen by the destination ID. Start caches the hero and exploration
 * schedule that every later method reads.
 */
using UnityEngine;
using CSV;

public class PlayerMove : MonoBehaviour
{
	HeroInfo hero;
	ExplorationSchedule ThisExplorationSchedule;

	void Start () 
	{
		hero = PlayerData.Me.GetHero ();
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule ();
	}

	public void Init()
	{

	}
	
	/// <summary>
	/// Event type 6 opens the fall panel and types below 6 open the fight panel; both stop the hero
	/// first. Types above 6 open nothing, and the hero keeps moving.
	/// </summary>
	void SetUpMoveEvent(int EventID)
	{
		CSV.instance_event_def _instance_event_def = CSV.instance_event_def.Get (EventID);
		if (_instance_event_def.event_type == 6) 
		{
			hero.MoveState.IsMoving = false;
			LoadPanel.AddPanel ("MoveEventPanel_Fall");
			MoveEventPanel_Fall.Me.Init (EventID);
		}
		else if (_instance_event_def.event_type < 6)
		{
			hero.MoveState.IsMoving = false;
			LoadPanel.AddPanel ("MoveEventPanel_Fight");
			MoveEventPanel_Fight.Me.Init (EventID);
		}
	}
	
	/// <summary>
	/// nextDistance is what will remain after this frame's step, so the fraction covered is (total
	/// - remaining) / total. For example, a total of 100 with 70 remaining gives 0.3, which passes
	/// the first checkpoint. The else-if chain tests checkpoints strictly in order and at most one
	/// per frame. Each flag is set even when no event ID comes back, so each checkpoint rolls only
	/// once per trip. If the start and the destination coincide, the division gives NaN or negative
	/// infinity, and no checkpoint fires.
	/// </summary>
	void FindMoveEvent (float nextDistance)
	{
		float distance = GetSceneInfo.GetDistance(GetSceneInfo.GetPosition(hero.MoveState.StartPlaceID),GetSceneInfo.GetPosition(hero.MoveState.DestinationID));
		if (!hero.MoveState.IsDetectionMoveEvent_1)
		{
			if ((distance - nextDistance) / distance >0.25f)
			{
				int EventID = MoveEventModule.GetMoveEventID(hero.MoveState.DestinationID);
				if (EventID != 0)
				{
					SetUpMoveEvent(EventID);
				}
				hero.MoveState.IsDetectionMoveEvent_1 = true;
			}
		}
		else if (!hero.MoveState.IsDetectionMoveEvent_2)
		{
			if ((distance - nextDistance) / distance >0.5f)
			{
				int EventID = MoveEventModule.GetMoveEventID(hero.MoveState.DestinationID);
				if (EventID != 0)
				{
					SetUpMoveEvent(EventID);
				}
				hero.MoveState.IsDetectionMoveEvent_2 = true;
			}
		}
		else if (!hero.MoveState.IsDetectionMoveEvent_3)
		{
			if ((distance - nextDistance) / distance >0.75f)
			{
				int EventID = MoveEventModule.GetMoveEventID(hero.MoveState.DestinationID);
				if (EventID != 0)
				{
					SetUpMoveEvent(EventID);
				}
				hero.MoveState.IsDetectionMoveEvent_3 = true;
			}
		}
	}
	
	/// <summary>
	/// Positive IDs are scene places. Negative IDs stand for special targets, and some ranges map
	/// to a panel index: -7 gives Turtles 2, -16 gives SpectrumStone 1, and -27 gives EnergyStone
	/// 2. The -23 to -25 range passes the raw negative ID. Negative IDs matched by no earlier
	/// branch are negated and sent to the boss panel, or to the chapter 2 boss panel from 1012
	/// upward. -13 opens nothing.
	/// </summary>
	void Arrive()
	{
		if (hero.MoveState.DestinationID > 0)
		{
			LoadPanel.AddPanel("SceneInfoPanel");
			SceneInfoPanel.Me.Init(hero.MoveState.DestinationID);
		}
		else if (hero.MoveState.DestinationID == -1) {
			// If the tracker result was already viewed while the world map shows its red point, a
			// tip panel appears instead of the tracker.
			if (ThisExplorationSchedule.IsViewTrackerResult && WorldMapPanel.Me.IsShowRedPoint ()) {
				LoadPanel.AddPanel ("PlayTipsPanel");
				PlayTipsPanel.Me.Init (DescFormat.GetWorldStockDesc (269),DescFormat.GetWorldStockDesc (265));
			} else {
				LoadPanel.AddPanel ("TrackerPanel");
			}
		}
		else if (hero.MoveState.DestinationID == -2)
		{
			LoadPanel.AddPanel("EnergyLockPanel");
			EnergyLockPanel.Me.Init(1);
		}
		else if (hero.MoveState.DestinationID == -3)
		{
			LoadPanel.AddPanel("EnergyLockPanel");
			EnergyLockPanel.Me.Init(2);
		}
		else if (hero.MoveState.DestinationID == -4)
		{
			LoadPanel.AddPanel("DigitalConsolePanel");
		}
		else if (hero.MoveState.DestinationID == -5)
		{
			LoadPanel.AddPanel("BridgePanel");
		}
		else if (hero.MoveState.DestinationID <= -6 && hero.MoveState.DestinationID >= -9)
		{
			LoadPanel.AddPanel("TurtlesPanel");
			TurtlesPanel.Me.Init(-hero.MoveState.DestinationID-5);
		}
		else if (hero.MoveState.DestinationID == -10)
		{
			LoadPanel.AddPanel("AltarsPanel");
		}
		else if (hero.MoveState.DestinationID == -11)
		{
			LoadPanel.AddPanel("ResourceMonsterPanel");
		}
		else if (hero.MoveState.DestinationID == -12)
		{
			LoadPanel.AddPanel("ResourceMapPanel");
		}
		else if (hero.MoveState.DestinationID == -13)
		{
		}
		else if (hero.MoveState.DestinationID == -14)
		{
			LoadPanel.AddPanel("PurifierPanel");
		}
		else if (hero.MoveState.DestinationID <= -15 && hero.MoveState.DestinationID >= -18)
		{
			LoadPanel.AddPanel("SpectrumStoneInfoPanel");
			SpectrumStoneInfoPanel.Me.Init(-(hero.MoveState.DestinationID+15));
		}
		else if (hero.MoveState.DestinationID == -19)
		{
			LoadPanel.AddPanel("SudokuPanel");
		}
		else if (hero.MoveState.DestinationID == -21)
		{
			LoadPanel.AddPanel("OpenDoorPanel");
		}
		else if (hero.MoveState.DestinationID == -20)
		{
			LoadPanel.AddPanel("CodeDoorPanel");
		}
		else if (hero.MoveState.DestinationID <= -23 && hero.MoveState.DestinationID >= -25)
		{
			LoadPanel.AddPanel("Chapter2IslandPanel");
			Chapter2IslandPanel.Me.Init(hero.MoveState.DestinationID);
		}
		else if (hero.MoveState.DestinationID <= -26 && hero.MoveState.DestinationID >= -28)
		{
			LoadPanel.AddPanel("EnergyStonePanel");
			EnergyStonePanel.Me.Init(-hero.MoveState.DestinationID-26+1);
		}
		else if (hero.MoveState.DestinationID == -29)
		{
			LoadPanel.AddPanel("ProcessingPanel");
		}
		else if (-hero.MoveState.DestinationID < 1012)
		{
			LoadPanel.AddPanel("BossInfoPanel");
			BossInfoPanel.Me.Init(-hero.MoveState.DestinationID);
		}
		else
		{
			LoadPanel.AddPanel("Chapter2BossInfoPanel");
			Chapter2BossInfoPanel.Me.Init(-hero.MoveState.DestinationID);
		}
	}

	void Update () 
	{
		// While the timer reports a timeout, nothing moves and the transform is not updated.
		if (!TimeSchedule.Me.GetIsTimeOut ())
		{
			if (hero.MoveState.IsMoving) 
			{
				AudioPanel.Me.PlayMovAudio();
				if (!LoadPanel.PanelIsActive("ScreenPanel"))
				{
					LoadPanel.AddPanel("ScreenPanel");
				}
				Vector2 DestinationVector =  GetSceneInfo.GetPosition(hero.MoveState.DestinationID);
				Vector2 PositionVector1 = new Vector2(float.Parse(hero.MoveState.Position_x), float.Parse(hero.MoveState.Position_y));
				float fSpeed = Hero.GetHeroAttrib (29) * CSV.game_para.Get (9).para;
				// This direction points from the destination toward the start, so subtracting it
				// moves the hero toward the destination.
				Vector2 normalized = (GetSceneInfo.GetPosition(hero.MoveState.StartPlaceID) - DestinationVector).normalized;
				// With a speed of 2 and a deltaTime of 0.5, the hero steps 1 unit.
				Vector2 Position2 = PositionVector1 - normalized * fSpeed * Time.deltaTime;
				float distance = GetSceneInfo.GetDistance(PositionVector1, DestinationVector);
				float distance2 = GetSceneInfo.GetDistance(Position2, DestinationVector);

				// Move events are only checked while no guide panel exists.
				if (GuidePanel.Me == null) {
					FindMoveEvent (distance2);
				}

				// Arrival is detected when a step no longer brings the hero closer, for example
				// when 0.5 units remain and the step is 1. The position then snaps to the
				// destination.
				if (distance > distance2)
				{
					hero.MoveState.Position_x = "" + Position2.x;
					hero.MoveState.Position_y = "" + Position2.y;
				}
				else
				{
					hero.MoveState.Position_x = "" + DestinationVector.x;
					hero.MoveState.Position_y = "" + DestinationVector.y;
					Hero.PlayerIsArrive();
					Arrive();
				}
			}
			else 
			{
				// Runs every idle frame, so the screen panel stays closed and the move audio stays
				// stopped.
				LoadPanel.ClosePanel("ScreenPanel");
				AudioPanel.Me.StopMoveAudio();
			}
			// Runs every frame, whether or not the hero is moving.
			transform.localPosition = new Vector2(float.Parse(hero.MoveState.Position_x), float.Parse(hero.MoveState.Position_y));
		}
	}
}
