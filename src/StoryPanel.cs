/*
 * Plays the opening story as pages 1 to MaxPage. Each page's text comes from the game_start_story
 * table and is typed out by a coroutine, one step every 0.1 s, with a sound on each step. PageID
 * decides which layout block is shown, which Text receives the typed string and which buttons
 * appear. Page 3 advances by itself one second after typing ends. Page 4 reveals scene 4's letter,
 * which Update slides left until it becomes a flickering button that jumps to page 5. Finishing
 * the last page, or pressing Pass, creates the game, writes a save-slot label and closes the
 * panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;


public class StoryPanel : MonoBehaviour
{
		//第几页故事
		private int PageID = 1;
		//最大页数
		private int MaxPage = 6;
		//UI
		private Transform SceneType1;
		private Transform SceneType2;
		private Transform SceneType3;
		private Transform SceneType4;

		private Text SceneType1Desc;
		private Text SceneType2Desc;
		private Text SceneType3Desc;

		/// <summary>
		/// This child image of scene 4 is moved by LetterMove every frame while scene 4 is active.
		/// </summary>
		private Transform Letter;

		private Transform LetterInfoTrans;
		private Text LetterInfoDesc;

		private Button NextBtn;
		private Button PassBtn;

		private Image StoryBG;

		//正在显示的故事描述
		private string StoryDesc;
		
		/// <summary>
		/// Holds the current page's characters, with each "&lt;br/&gt;" already turned into '|'.
		/// arrayindex is the next character to type, and InitStoryDesc resets both for every page.
		/// </summary>
		private char[] StoryDescArray;
		
		private int arrayindex;

		private GameSystem GSystem;
	
		// Use this for initialization
		void Start ()
		{
				GSystem = PlayerData.Me.GetGSystem ();
				StoryBG = transform.GetComponent<Image> ();
				SceneType1 = transform.Find ("1");
				SceneType2 = transform.Find ("2");
				SceneType3 = transform.Find ("3");
				SceneType4 = transform.Find ("4");

				SceneType1Desc = SceneType1.Find ("Text").GetComponent<Text> ();
				SceneType2Desc = SceneType2.Find ("Text").GetComponent<Text> ();
				SceneType3Desc = SceneType3.Find ("Text").GetComponent<Text> ();

				Letter = SceneType4.Find ("Image/Image");

				LetterInfoTrans = transform.Find ("LetterInfo");
				LetterInfoDesc = LetterInfoTrans.Find ("Text").GetComponent<Text> ();
		
				NextBtn = transform.Find ("Next").GetComponent<Button> ();
				PassBtn = transform.Find ("Pass").GetComponent<Button> ();

				NextBtn.onClick.AddListener (OnClickNext);
				PassBtn.onClick.AddListener (OnClickPass);

				NextBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (614);
				PassBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (480);

				float CanvasSizeX = LoadPanel.GetCanvasTrans ().GetComponent<RectTransform> ().sizeDelta.x;
				float CanvasSizeY = LoadPanel.GetCanvasTrans ().GetComponent<RectTransform> ().sizeDelta.y;

				// The prefab x and y are read as measured on a frame with half sizes 512 and 384,
				// and the button keeps its distance from the right and bottom edges on the real
				// canvas. For example, a canvas 1280 wide with x = 400 gives 640 - 112 = 528,
				// which is still 112 from the right edge.
				NextBtn.transform.localPosition = new Vector3 (CanvasSizeX / 2 - (512 - NextBtn.transform.localPosition.x), -CanvasSizeY / 2 + (384 + NextBtn.transform.localPosition.y));
				// Pass keeps its distance from the left and bottom edges in the same way.
				PassBtn.transform.localPosition = new Vector3 (-CanvasSizeX / 2 + (512 + PassBtn.transform.localPosition.x), -CanvasSizeY / 2 + (384 + PassBtn.transform.localPosition.y));

				// Scene 1 sits at the top-left corner, scene 2 at the left middle, and scenes 3
				// and 4 at the right middle.
				SceneType1.localPosition = new Vector3 (-CanvasSizeX / 2 + 512, CanvasSizeY / 2 - 384);
				SceneType2.localPosition = new Vector3 (-CanvasSizeX / 2 + 512, 0);
				SceneType3.localPosition = new Vector3 (CanvasSizeX / 2 - 512, 0);
				SceneType4.localPosition = new Vector3 (CanvasSizeX / 2 - 512, 0);

				Init ();
		}

		/// <summary>
		/// InitStoryDesc starts typing before SetUIActive switches the layout. This works because
		/// Typing waits 0.1 s before its first SetDesc, and by then the block for the new PageID is
		/// active.
		/// </summary>
		private void Init ()
		{
				InitStoryDesc ();
				SetUIActive ();
				SetBtn ();		
		}

		private void InitStoryDesc ()
		{
				// The letter text is not cleared here, so it keeps whatever it last showed.
				SceneType1Desc.text = string.Empty;
				SceneType2Desc.text = string.Empty;
				SceneType3Desc.text = string.Empty;

				CSV.game_start_story game_start_story = CSV.game_start_story.Get (PageID);

				string desc = DescFormat.GetDesc (game_start_story.desc);
				
				// Each "<br/>" becomes the single character '|', which Typing treats as a line
				// break.
				if (desc.Contains ("<br/>")) {
						desc = desc.Replace ("<br/>", "|");
				}

				arrayindex = 0;
				StoryDesc = string.Empty; 
				StoryDescArray = desc.ToCharArray ();
				
				StoryBG.sprite = LoadSprite.GetStoryBG (game_start_story.picture);

				StartCoroutine (Typing ());
		}


		private void SetUIActive ()
		{
				if (PageID == 3) {
						SceneType1.gameObject.SetActive (false);
						SceneType2.gameObject.SetActive (true);
						SceneType3.gameObject.SetActive (false);
						SceneType4.gameObject.SetActive (false);
						LetterInfoTrans.gameObject.SetActive (false);
				} else if (PageID == 4) {
						SceneType1.gameObject.SetActive (false);
						SceneType2.gameObject.SetActive (false);
						SceneType3.gameObject.SetActive (true);
						SceneType4.gameObject.SetActive (false);
						LetterInfoTrans.gameObject.SetActive (false);
				} else if (PageID == 5) {
						SceneType1.gameObject.SetActive (false);
						SceneType2.gameObject.SetActive (false);
						SceneType3.gameObject.SetActive (false);
						SceneType4.gameObject.SetActive (false);
						LetterInfoTrans.gameObject.SetActive (true);
				} else {
						SceneType1.gameObject.SetActive (true);
						SceneType2.gameObject.SetActive (false);
						SceneType3.gameObject.SetActive (false);
						SceneType4.gameObject.SetActive (false);
						LetterInfoTrans.gameObject.SetActive (false);
				}
		}

		/// <summary>
		/// Each call waits 0.1 s, then appends the next character, or a whole run, to StoryDesc,
		/// shows it through SetDesc and starts a new copy of itself. When the array is used up, it
		/// runs the page's ending action instead.
		/// </summary>
		private IEnumerator Typing ()
		{
				yield return new WaitForSeconds (0.1f);
		
				if (arrayindex < StoryDescArray.Length) {
						if (PageID != 4) {
								// Page 4 plays "Knock" rather than "type", and its sound is not
								// stopped when typing ends.
								AudioPanel.Me.SetOtherSound ("type");
						} else {
								AudioPanel.Me.SetOtherSound ("Knock");
						}
			
						//把当前字符赋值给temp，也可以理解为一个指针吧，判断当前字符是否符合条件，
						char temp = StoryDescArray [arrayindex];
			
						//当前字符为|，则换行，并且当前字符不计算在内
						if (temp == '|') {
								// The breaks are wrapped in a size tag, so the blank lines are
								// drawn at size 10.
								StoryDesc += "<size=10>";
								// A run of '|' or spaces is added in one step; if the text ends on
								// such a run, the run ends at the array end.
								while (temp == '|') {
										StoryDesc += "\n";
										arrayindex += 1;
										temp = arrayindex < StoryDescArray.Length ? StoryDescArray [arrayindex] : '\0';
								}
								StoryDesc += "</size>";
						} else if (temp == ' ') {
								while (temp == ' ') {
										StoryDesc += " ";
										arrayindex += 1;
										temp = arrayindex < StoryDescArray.Length ? StoryDescArray [arrayindex] : '\0';
								}
						}
			
						//拼接
						if (arrayindex < StoryDescArray.Length) {
								StoryDesc += temp;
						}
						// This skips the character just appended. After a run, that character is
						// the first one following the run.
						arrayindex++; 
		
						if (StoryDesc.Contains (" ")) {
								// Every plain space in the whole string becomes U+00A0, the
								// Unicode no-break space. The full string is rescanned on each
								// step.
								StoryDesc = StoryDesc.Replace (" ", "\u00A0");
						}
			
						SetDesc ();
			
						// Each step starts a fresh coroutine, so StopAllCoroutines in OnClickNext
						// is what ends a page that is still typing.
						StartCoroutine (Typing ()); 
				} else {
						if (PageID != 4) {
								AudioPanel.Me.StopOtherSound ();
						}
						if (PageID == 3) {
								StartCoroutine (waitNext ());
						} else if (PageID == 4) {
								SceneType4.gameObject.SetActive (true);
						}
				}
		}
		
		private IEnumerator waitNext ()
		{
				yield return new WaitForSeconds (1);
				OnClickNext ();
		}

		/// <summary>
		/// Writes to the first active block in this order. Scene 4 has no Text, so on page 4 the
		/// text goes to scene 3, which stays active.
		/// </summary>
		private void SetDesc ()
		{
				if (SceneType1.gameObject.activeSelf) {
						SceneType1Desc.text = StoryDesc;
				} else if (SceneType2.gameObject.activeSelf) {
						SceneType2Desc.text = StoryDesc;
				} else if (SceneType3.gameObject.activeSelf) {
						SceneType3Desc.text = StoryDesc;
				} else if (LetterInfoTrans.gameObject.activeSelf) {
						LetterInfoDesc.text = StoryDesc;
				}
		}
		
		/// <summary>
		/// Pages 3 and 4 hide both buttons. Page 3 moves on through waitNext, and on page 4
		/// LetterMove shows the buttons again. On other pages, Pass appears only when
		/// IsCanPassStory is set.
		/// </summary>
		private void SetBtn ()
		{
				if (PageID == 3 || PageID == 4) {
						PassBtn.gameObject.SetActive (false);
						NextBtn.gameObject.SetActive (false);
				} else {
						if (GSystem.IsCanPassStory) {
								PassBtn.gameObject.SetActive (true);
						} else {
								PassBtn.gameObject.SetActive (false);
						}
						NextBtn.gameObject.SetActive (true);
				}
		}

		private void OnClickPass ()
		{
				EnterGameModule.CreateGame ();
				AudioPanel.Me.StopOtherSound ();

				// The current save slot's label is "Survivor-", then TheWorldTimeLong divided by
				// 86400 as an integer, then the local time. For example, 200000 gives
				// "Survivor-2,".
				PlayerData.Me.GetFileList () [PlayerData.Me.GetReadSaveID ()] = "Survivor" + "-" + PlayerData.Me.GetWorldInfo ().TheWorldTimeLong / 86400L + "," + DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss");

				AddTextProp ();
				LoadPanel.ClosePanel (name);
		}

		/// <summary>
		/// Before the last page, this stops typing and any pending waitNext and loads the next
		/// page. On the last page it sets IsCanPassStory, which SetBtn and LetterMove read to offer
		/// Pass, and then finishes the same way as OnClickPass.
		/// </summary>
		private void OnClickNext ()
		{
				if (PageID < MaxPage) {
						StopAllCoroutines ();
						PageID++;
						Init ();
				} else {
						//不是SKIP
						GSystem.IsCanPassStory = true;

						EnterGameModule.CreateGame ();
						AudioPanel.Me.StopOtherSound ();

						PlayerData.Me.GetFileList () [PlayerData.Me.GetReadSaveID ()] = "Survivor" + "-" + PlayerData.Me.GetWorldInfo ().TheWorldTimeLong / 86400L + "," + DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss");

						AddTextProp ();
						LoadPanel.ClosePanel (name);
				}
		}
		
		private void OnClickLetter ()
		{
				StopCoroutine (Typing ());
				PageID = 5;
				Init ();
		}
		
		/// <summary>
		/// While scene 4 is visible, this moves the letter left at 40 units per second until x is
		/// at most 3; starting from x = 83, that takes 2 s. After that, the null check means the
		/// flicker and the click listener are added only once. The buttons are then re-shown on
		/// every frame.
		/// </summary>
		private void LetterMove ()
		{
				if (SceneType4.gameObject.activeSelf) {
						if (Letter.localPosition.x > 3) {
								Letter.localPosition = new Vector3 (Letter.localPosition.x - Time.deltaTime * 40, Letter.localPosition.y);
						} else {
								if (Letter.GetComponent<ImageFlicker> () == null) {
										Letter.gameObject.AddComponent<ImageFlicker> ().FlickerTimes = -1;
										Letter.GetComponent<Button> ().onClick.AddListener (OnClickLetter);
								}
				
								if (GSystem.IsCanPassStory) {
										PassBtn.gameObject.SetActive (true);
								} else {
										PassBtn.gameObject.SetActive (false);
								}
								NextBtn.gameObject.SetActive (true);
						}
				}
		}

		
		private void AddTextProp ()
		{
		}

		
		// Update is called once per frame
		void Update ()
		{
				// Drives the letter slide on page 4 every frame.
				LetterMove ();
		}
}
