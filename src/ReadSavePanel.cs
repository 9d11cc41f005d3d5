/*
 * Lets the player pick one of five save slots, then enter or delete it. Slot buttons are children
 * named 1 to 5 under SaveFile, while PlayerData stores the selection as a zero-based id and the
 * slot contents as a file list in which "0" marks an empty slot. Entering an empty slot opens
 * character selection, and entering a filled one loads the data id held in UseFileList at the same
 * index. Deleting asks for confirmation first, then removes the slot's folders, resets its entries
 * and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReadSavePanel : MonoBehaviour {
    private Button IntoBtn;  //進入背包按鈕
    private Button DeleteBtn;  //刪除按鈕
    private Button RetBtn;  //返回按鈕

    private Text TitleText;  //標題文字

    private Transform SaveFileTrans;  //根節點

	void Start () {
        IntoBtn = transform.Find("Into").GetComponent<Button>();
        DeleteBtn = transform.Find("Delete").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();

        SaveFileTrans = transform.Find("SaveFile");

        TitleText = transform.Find("Title").GetComponent<Text>();

        IntoBtn.onClick.AddListener(OnClickIntoBtn);
        DeleteBtn.onClick.AddListener(OnClickDeletBtn);
        RetBtn.onClick.AddListener(OnClickRet);

        for (int i = 0; i < 5; i++)
        {
            GameObject btnobj = SaveFileTrans.Find("" + (i + 1)).gameObject;
            // btnobj is declared inside the loop, so each lambda captures its own button.
            btnobj.GetComponent<Button>().onClick.AddListener(() => OnClickFileUnit(btnobj));
        }

        Init();
	}
	void Init() //初始化介面
    {
        TitleText.text = DescFormat.GetWorldStockDesc(187);  //設置標題

        IntoBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(185);  //設置進入按鈕的文字
        DeleteBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(186);  //設置刪除按鈕的文字

        InitFileList();
    }
    /// <summary>
    /// Shows each slot's stored name, or the empty text for "0". A file list shorter than five is
    /// padded with "0" so every slot has an entry, and the selected slot gets Save_2 while the rest
    /// get Save_1.
    /// </summary>
    void InitFileList() //初始化文件列表
    {
        List<string> FileList = PlayerData.Me.GetFileList();

        int ReadSaveID = PlayerData.Me.GetReadSaveID();

        for (int i = 0; i < 5; i++)
        {
            string tempstr = string.Empty;

            if (FileList.Count > i)
            {
                if (FileList[i] == "0")
                {
                    tempstr = DescFormat.GetWorldStockDesc(184);  // 空

                }
                else
                {
                    tempstr = FileList[i];
                }
            }
            else
            {

                FileList.Add("0");

                tempstr = DescFormat.GetWorldStockDesc(184);  // 空
            }

            SaveFileTrans.Find("" + (i + 1)+"/Text").GetComponent<Text>().text = tempstr;

            if (ReadSaveID == i)
            {
                SaveFileTrans.Find("" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetCommen("Save_2");
            }
            else
            {
                SaveFileTrans.Find("" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetCommen("Save_1");
            }
        }
    }

    void UpdateSaveFileBG() //更新文件列表布景
    {
        int ReadSaveID = PlayerData.Me.GetReadSaveID();

        for (int i = 0; i < 5; i++)
        {
            if (ReadSaveID == i)
            {
                SaveFileTrans.Find("" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetCommen("Save_2");
            }
            else
            {
                SaveFileTrans.Find("" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetCommen("Save_1");
            }
        }
    }

    void OnClickFileUnit(GameObject btn) //點擊 文件
    {
        // Button names are 1-based and the stored id is 0-based, so a click on slot 3 stores 2.
        PlayerData.Me.SetReadSaveID(int.Parse(btn.name) - 1);

        UpdateSaveFileBG();
    }

    void OnClickIntoBtn() //點擊進入按鈕
    {
        // StartUIPanel is closed on both paths, after this panel closes.
        if (PlayerData.Me.GetFileList()[PlayerData.Me.GetReadSaveID()] == "0")  //if 為空文件
        {
            LoadPanel.AddPanel("SelectPeoplePanel");
            LoadPanel.ClosePanel(name);
        }
        else//if 有數據
        {
            // UseFileList is '|'-separated and indexed by slot id; the value at that index is the
            // data id passed to Load.
            int DataId = int.Parse(PlayerData.Me.UseFileList.Split('|')[PlayerData.Me.GetReadSaveID()]);
            PlayerData.Me.Load(DataId); //讀取文件

            EnterGameModule.ContinueGame();

            LoadPanel.ClosePanel(name);
        }

        LoadPanel.ClosePanel("StartUIPanel");
    }
    void OnClickDeletBtn() //點擊刪除按鈕
    {
        if (PlayerData.Me.GetFileList()[PlayerData.Me.GetReadSaveID()] != "0")  //if 有數據
        {
            LoadPanel.AddPanel("SecondaryConfirmationPanel");
            SecondaryConfirmationPanel.Me.Init(DescFormat.GetWorldStockDesc(188), DeleteCallBack);
        }

    }

    /// <summary>
    /// Removes two folders per slot, the slot id and the slot id plus 10, so id 2 removes folders 2
    /// and 12 with their contents. The UseFileList entry then goes back to the slot's own id, so
    /// clearing id 1 turns "3|7|2" into "3|1|2", before the list is redrawn and saved.
    /// </summary>
    void DeleteCallBack(bool IsTrue) //刪除回調
    {
        if (IsTrue)  //if 確認
        {
            string Path = GameFilePath.GetFileParPath() + "/" + PlayerData.Me.GetReadSaveID();

            if (System.IO.Directory.Exists(Path))  //在文件夾存在的情況下
            {
                System.IO.Directory.Delete(Path, true);  //刪除文件夾
            }

            Path = GameFilePath.GetFileParPath() + "/" + (PlayerData.Me.GetReadSaveID()+10);

            if (System.IO.Directory.Exists(Path))  //在文件夾存在的情況下
            {
                System.IO.Directory.Delete(Path, true);  //刪除文件夾
            }

            PlayerData.Me.GetFileList()[PlayerData.Me.GetReadSaveID()] = "0";  //將文件列表中相應的存檔設為空

            string[] temp = PlayerData.Me.UseFileList.Split('|');  //獲取UseFileList值用|分割後的數組

            temp[PlayerData.Me.GetReadSaveID()] = "" + PlayerData.Me.GetReadSaveID();  //刪除的是第幾個存檔 將相應的ID改回與排序一致

            PlayerData.Me.UseFileList = string.Join("|", temp);

            InitFileList();

            PlayerData.Me.SaveFile();
        }
    }

    void OnClickRet() //返回按鈕
    {
        LoadPanel.ClosePanel(name);
    }

    void Update() {
	
	}
}
