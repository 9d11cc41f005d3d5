/*
 * Runs a puzzle panel with three states under the children "1", "2" and "3": an intro, a 3x3 grid
 * and a result screen. The state 1 button opens the grid if the hero's StartPlaceID is -19.
 * Otherwise it closes the panel and sends the hero to place -19. Each click on a grid cell steps
 * that cell's value in the shared exploration schedule through 0, 1, 2, 3, 6, 9, 18, 27 and back
 * to 0. Six lights compare the row and column sums with six hint numbers. Unlock succeeds only
 * when all six sums match; it then sets IsOpenSudoku, shows state 3, updates the taskbar and logs
 * analytics events.
 */
using UnityEngine;
using UnityEngine.UI;

public class SudokuPanel : MonoBehaviour
{
		private Transform SudokuTrans;
		private Transform CueLightTrans;
		private Transform NumTrans;

		/// <summary>
		/// Its sudokuInfo holds nine cell values (SudokuNumList) and six target sums (HintNumList).
		/// Cell clicks write straight into this shared object.
		/// </summary>
		private ExplorationSchedule ThisExplorationSchedule;

		private Transform State_1_Trans;
		private Transform State_2_Trans;
		private Transform State_3_Trans;


		private HeroInfo hero;

	
		// Use this for initialization
		void Start ()
		{
				hero = PlayerData.Me.GetHero ();

				ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule ();
		
				Chapter2SystemModule.InitSudokuInfo ();
		
				SudokuTrans = transform.Find ("2/Sudoku");
				CueLightTrans = transform.Find ("2/CueLight");
				NumTrans = transform.Find ("2/Num");
		
				State_1_Trans = transform.Find ("1");
				State_2_Trans = transform.Find ("2");
				State_3_Trans = transform.Find ("3");
		
				InitState_1 ();
		}

		/// <summary>
		/// The button label uses the same StartPlaceID test as OnClickState_1_Btn, so the label
		/// matches what a press will do.
		/// </summary>
		private void InitState_1 ()
		{
				State_1_Trans.gameObject.SetActive (true);
				State_2_Trans.gameObject.SetActive (false);
				State_3_Trans.gameObject.SetActive (false);
		
				CSV.nine_cells_sudoku nine_cells_sudoku = CSV.nine_cells_sudoku.Get (1);
				State_1_Trans.Find ("Title").GetComponent<Text> ().text = DescFormat.GetDesc (nine_cells_sudoku.res_name);
				State_1_Trans.Find ("Icon").GetComponent<Image> ().sprite = LoadSprite.GetMapElement ("10002");
				State_1_Trans.Find ("Desc").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1036);

				if (hero.MoveState.StartPlaceID != -19) {
						State_1_Trans.Find ("True/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (167);
				} else {
						State_1_Trans.Find ("True/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1037);
				}
		}

		/// <summary>
		/// Draws the grid, the hint numbers and the lights from the current schedule values.
		/// </summary>
		private void InitState_2 ()
		{
				State_1_Trans.gameObject.SetActive (false);
				State_2_Trans.gameObject.SetActive (true);
				State_3_Trans.gameObject.SetActive (false);
		
				InitSudoku ();
				InitNumTrans ();
				InitCueLightTrans ();
				State_2_Trans.Find ("True/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (741);

				State_2_Trans.Find ("HintText").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (912);
				State_2_Trans.Find ("Title").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (937);


		}

		/// <summary>
		/// Cells named "1" to "9" map to indexes 0 to 8. A value of 0 hides the cell image. Any
		/// other value loads "Sudu_Num_" plus the value, so 18 loads "Sudu_Num_18" and a sprite
		/// must exist for each value a cell can reach.
		/// </summary>
		private void InitSudoku ()
		{
				for (int t = 0; t < 9; t++) {
						Transform Image = SudokuTrans.Find ("" + (t + 1));
						if (ThisExplorationSchedule.sudokuInfo.SudokuNumList [t] > 0) {
								Image.Find ("Image").gameObject.SetActive (true);
								Image.Find ("Image").GetComponent<UnityEngine.UI.Image> ().sprite = LoadSprite.GetSudoku ("Sudu_Num_" + ThisExplorationSchedule.sudokuInfo.SudokuNumList [t]);
						} else {
								Image.Find ("Image").gameObject.SetActive (false);
						}
				}
		}

		/// <summary>
		/// Hint texts "1" to "6" show HintNumList[0] to [5]. The first three are row targets and
		/// the last three are column targets.
		/// </summary>
		private void InitNumTrans ()
		{
				for (int i = 0; i < 6; i++) {
						NumTrans.Find ("" + (i + 1)).GetComponent<Text> ().text = "" + ThisExplorationSchedule.sudokuInfo.HintNumList [i];
				}
		}

		/// <summary>
		/// Lights 1 to 3 check the rows (indexes 0-2, 3-5, 6-8) and lights 4 to 6 check the columns
		/// (0,3,6; 1,4,7; 2,5,8). "Sudu_Light_2" marks a match. For example, cells of 1, 2 and 3
		/// against a first hint of 6 turn light 1 to "Sudu_Light_2".
		/// </summary>
		private void InitCueLightTrans ()
		{
				//横向行的提示
				int ThisStepNum = ThisExplorationSchedule.sudokuInfo.SudokuNumList [0] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [1] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [2];
				if (ThisStepNum == ThisExplorationSchedule.sudokuInfo.HintNumList [0]) {
						CueLightTrans.Find ("1").GetComponent<Image> ().sprite = LoadSprite.GetSudoku ("Sudu_Light_2");
				} else {
						CueLightTrans.Find ("1").GetComponent<Image> ().sprite = LoadSprite.GetSudoku ("Sudu_Light_1");
				}
		
				ThisStepNum = ThisExplorationSchedule.sudokuInfo.SudokuNumList [3] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [4] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [5];
				if (ThisStepNum == ThisExplorationSchedule.sudokuInfo.HintNumList [1]) {
						CueLightTrans.Find ("2").GetComponent<Image> ().sprite = LoadSprite.GetSudoku ("Sudu_Light_2");
				} else {
						CueLightTrans.Find ("2").GetComponent<Image> ().sprite = LoadSprite.GetSudoku ("Sudu_Light_1");
				}
		
				ThisStepNum = ThisExplorationSchedule.sudokuInfo.SudokuNumList [6] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [7] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [8];
				if (ThisStepNum == ThisExplorationSchedule.sudokuInfo.HintNumList [2]) {
						CueLightTrans.Find ("3").GetComponent<Image> ().sprite = LoadSprite.GetSudoku ("Sudu_Light_2");
				} else {
						CueLightTrans.Find ("3").GetComponent<Image> ().sprite = LoadSprite.GetSudoku ("Sudu_Light_1");
				}

				//竖直的提示
				ThisStepNum = ThisExplorationSchedule.sudokuInfo.SudokuNumList [0] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [3] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [6];
				if (ThisStepNum == ThisExplorationSchedule.sudokuInfo.HintNumList [3]) {
						CueLightTrans.Find ("4").GetComponent<Image> ().sprite = LoadSprite.GetSudoku ("Sudu_Light_2");
				} else {
						CueLightTrans.Find ("4").GetComponent<Image> ().sprite = LoadSprite.GetSudoku ("Sudu_Light_1");
				}
		
				ThisStepNum = ThisExplorationSchedule.sudokuInfo.SudokuNumList [1] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [4] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [7];
				if (ThisStepNum == ThisExplorationSchedule.sudokuInfo.HintNumList [4]) {
						CueLightTrans.Find ("5").GetComponent<Image> ().sprite = LoadSprite.GetSudoku ("Sudu_Light_2");
				} else {
						CueLightTrans.Find ("5").GetComponent<Image> ().sprite = LoadSprite.GetSudoku ("Sudu_Light_1");
				}
		
				ThisStepNum = ThisExplorationSchedule.sudokuInfo.SudokuNumList [2] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [5] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [8];
				if (ThisStepNum == ThisExplorationSchedule.sudokuInfo.HintNumList [5]) {
						CueLightTrans.Find ("6").GetComponent<Image> ().sprite = LoadSprite.GetSudoku ("Sudu_Light_2");
				} else {
						CueLightTrans.Find ("6").GetComponent<Image> ().sprite = LoadSprite.GetSudoku ("Sudu_Light_1");
				}
		}

		/// <summary>
		/// Checks the same six sums as InitCueLightTrans and returns false at the first mismatch.
		/// It is true exactly when all six lights show a match, so the two methods must change
		/// together.
		/// </summary>
		private bool IsOpenSudoku ()
		{	
				int ThisStepNum;
				ThisStepNum = ThisExplorationSchedule.sudokuInfo.SudokuNumList [0] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [1] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [2];
				if (ThisStepNum != ThisExplorationSchedule.sudokuInfo.HintNumList [0]) {
						return false;
				}

				ThisStepNum = ThisExplorationSchedule.sudokuInfo.SudokuNumList [3] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [4] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [5];
				if (ThisStepNum != ThisExplorationSchedule.sudokuInfo.HintNumList [1]) {
						return false;
				}

				ThisStepNum = ThisExplorationSchedule.sudokuInfo.SudokuNumList [6] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [7] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [8];
				if (ThisStepNum != ThisExplorationSchedule.sudokuInfo.HintNumList [2]) {
						return false;
				}
		
				ThisStepNum = ThisExplorationSchedule.sudokuInfo.SudokuNumList [0] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [3] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [6];
				if (ThisStepNum != ThisExplorationSchedule.sudokuInfo.HintNumList [3]) {
						return false;
				}
		
				ThisStepNum = ThisExplorationSchedule.sudokuInfo.SudokuNumList [1] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [4] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [7];
				if (ThisStepNum != ThisExplorationSchedule.sudokuInfo.HintNumList [4]) {
						return false;
				}
		
				ThisStepNum = ThisExplorationSchedule.sudokuInfo.SudokuNumList [2] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [5] + ThisExplorationSchedule.sudokuInfo.SudokuNumList [8];
				if (ThisStepNum != ThisExplorationSchedule.sudokuInfo.HintNumList [5]) {
						return false;
				}

				return true;
		}

		/// <summary>
		/// Called from the cell buttons. The button's name must parse as an integer from 1 to 9,
		/// since int.Parse throws on any other text and the result is used as an index. The hint
		/// numbers do not change, so only the grid and the lights are redrawn.
		/// </summary>
		public void OnClickSudokuItem (GameObject btn)
		{
				int BtnID = int.Parse (btn.name) - 1;

				if (ThisExplorationSchedule.sudokuInfo.SudokuNumList [BtnID] < 3) {
						ThisExplorationSchedule.sudokuInfo.SudokuNumList [BtnID] += 1;
				} else if (ThisExplorationSchedule.sudokuInfo.SudokuNumList [BtnID] < 9) {
						ThisExplorationSchedule.sudokuInfo.SudokuNumList [BtnID] += 3;
				} else if (ThisExplorationSchedule.sudokuInfo.SudokuNumList [BtnID] < 27) {
						ThisExplorationSchedule.sudokuInfo.SudokuNumList [BtnID] += 9;
				} else {
						ThisExplorationSchedule.sudokuInfo.SudokuNumList [BtnID] = 0;
				}
		
				InitSudoku ();
				InitCueLightTrans ();
				
		}

		private void InitState_3()
		{
				State_1_Trans.gameObject.SetActive (false);
				State_2_Trans.gameObject.SetActive (false);
				State_3_Trans.gameObject.SetActive (true);
				CSV.nine_cells_sudoku nine_cells_sudoku = CSV.nine_cells_sudoku.Get (1);
				State_3_Trans.Find ("Title").GetComponent<Text> ().text = DescFormat.GetDesc (nine_cells_sudoku.res_name);
				State_3_Trans.Find ("Desc").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (909) + "\n" + DescFormat.GetWorldStockDesc (910);
				State_3_Trans.Find ("Hint").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (911);

				State_3_Trans.Find ("True/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
		}

		public void OnClose ()
		{
				LoadPanel.ClosePanel (this.gameObject);
		}
		
		/// <summary>
		/// On failure, this shows a hint message and stays in state 2 with the values unchanged.
		/// </summary>
		public void OnClickUnLock ()
		{
				if (IsOpenSudoku ()) {

						ThisExplorationSchedule.IsOpenSudoku = true;

						InitState_3 ();

						TaskbarModule.UpdateTaskbarState_Type119 ();


						TalkingDataMoudle.GameEventMonitor ("数独玩法_完成");
						TalkingDataMoudle.GameEventMonitor ("巨型变异人_开启");

				} else {
						GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (913));
				}
		}

		public void OnClickState_1_Btn ()
		{
				// On the first press away from place -19, the panel closes before the hero's
				// destination is set. The grid is only reached by pressing again after arriving.
				if (hero.MoveState.StartPlaceID == -19) {
						InitState_2 ();
				} else {
						LoadPanel.ClosePanel (name);
						Hero.SetMoveDestination (-19);
				}

		}
	
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
