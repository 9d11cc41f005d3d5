/*
 * Sets up the random state of the chapter-two exploration puzzles kept in the player's exploration
 * schedule: the map-fragment jigsaw, the code door, the spectrum door and the sudoku hint sums.
 * Each Init method writes into the schedule object returned by PlayerData.Me, so its results live
 * on with that data. The code door, spectrum and sudoku setups fill in values only while their
 * stored marker is empty (no digits, TabID 0, first hint 0). The jigsaw setup always rerolls the
 * map and appends fragments. GetDebrisArray maps a map group ID to its fragment IDs from the first
 * map_chips row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Chapter2SystemModule : MonoBehaviour
{
    /// <summary>
    /// 获取残片组
    /// </summary>
    /// <param name="MapID"></param>
    /// <returns></returns>
    public static int[] GetDebrisArray(int MapID)
    {
        CSV.map_chips map_Chips = CSV.map_chips.Get(1);
        // Only the three map_group constants are recognized; any other ID returns null.
        if (MapID == (int)CSV.map_chips.map_group1)
        {
            return map_Chips.map_chips_id1;
        }
        else if (MapID == (int)CSV.map_chips.map_group2)
        {
            return map_Chips.map_chips_id2;
        }
        else if (MapID == (int)CSV.map_chips.map_group3)
        {
            return map_Chips.map_chips_id3;
        }
        return null;
    }



    /// <summary>
    /// 初始化拼图信息结构体
    /// </summary>
    public static void InitJigsawInfo()
    {
        CSV.map_chips map_Chips = CSV.map_chips.Get(1);
        JigsawInfo _JigsawInfo = PlayerData.Me.GetexplorationSchedule().jigsawInfo;
        //先要随机一个需要的地图碎片
        _JigsawInfo.MapID = map_Chips.map_id[Random.Range(0, map_Chips.map_id.Length)];

        // Fragments of the chosen map go into RightList, and those of every other map in map_id go
        // into ErrorList.
        List<int> RightList = new List<int>();//正确的碎片组
        List<int> ErrorList = new List<int>();//错误的碎片组

        for (int i = 0; i < map_Chips.map_id.Length; i++)
        {
            if (map_Chips.map_id[i] == _JigsawInfo.MapID)
            {
                int[] ArrayList = GetDebrisArray(map_Chips.map_id[i]);
                for (int j = 0; j < ArrayList.Length; j++)
                {
                    RightList.Add(ArrayList[j]);
                }
            }
            else
            {
                int[] ArrayList = GetDebrisArray(map_Chips.map_id[i]);
                for (int j = 0; j < ArrayList.Length; j++)
                {
                    ErrorList.Add(ArrayList[j]);
                }
            }
        }

        // Moves eight distinct decoys from ErrorList into RightList. The other maps together must
        // supply at least eight fragments, or the indexing throws.
        for (int i = 0; i < 8; i++)//随机8个
        {
            int Random_Rubble = Random.Range(0, ErrorList.Count);
            RightList.Add(ErrorList[Random_Rubble]);
            ErrorList.RemoveAt(Random_Rubble);
        }

        //将碎片放在残片信息结构体中
        for (int j = 0; j < 17; j++)
        {
            // Draws 17 entries without replacement in random order, so RightList must hold at
            // least 17 (its own fragments plus the eight decoys). Entries are appended after
            // whatever DebrisList already holds.
            int Random_Rubble = Random.Range(0, RightList.Count);
            _JigsawInfo.DebrisList.Add(RightList[Random_Rubble]);
            RightList.RemoveAt(Random_Rubble);
        }

    }


    /// <summary>
    /// 初始化密码门信息
    /// </summary>
    public static void InitCodeDoor()
    {

        CodeDoorInfo _Door = PlayerData.Me.GetexplorationSchedule().codeDoorInfo;
        if (_Door.FixCode.Count == 0)
        {
            // Eight digits, each from 0 to 9, because the integer Random.Range excludes its upper
            // bound.
            for (int i = 0; i < 8; i++)
            {
                _Door.FixCode.Add(UnityEngine.Random.Range(0, 10));
            }
        }
    }


    /// <summary>
    /// 初始化月光门信息
    /// </summary>
    public static void InitSpectrumInfo()
    {
        SpectrumInfo _Spectrum = PlayerData.Me.GetexplorationSchedule().spectrumInfo;
        if (_Spectrum.TabID == 0)
        {
            // The integer Random.Range excludes its maximum, so the +1 makes TabID range from 1 to
            // the table's row count and leaves 0 to mean "not set".
            _Spectrum.TabID = Random.Range(1, CSV.moire_def.ms_table.Count + 1);
        }
    }




    /// <summary>
    /// 初始化数独信息
    /// </summary>
    public static void InitSudokuInfo()
    {
        SudokuInfo _Sudoku = PlayerData.Me.GetexplorationSchedule().sudokuInfo;
        // Every generated sum is at least 3, so a first entry of 0 reliably means the hints have
        // not been generated yet.
        if (_Sudoku.HintNumList[0] == 0)//不存在初始化数独提示信息
        {
            List<int> init = new List<int>();

            List<int> list = new List<int>();
            list.Add(1);
            list.Add(2);
            list.Add(3);
            list.Add(6);
            list.Add(9);
            list.Add(18);
            list.Add(27);

            // The nine values form a 3×3 grid read row by row (indices 0–2, 3–5, 6–8), and values
            // may repeat.
            for (int i = 0; i < 9; i++)
            {
                int b = list[Random.Range(0, list.Count)];
                init.Add(b);
                Debug.Log(i + ":" + b);
            }

            // Entries 0–2 are row sums and entries 3–5 are column sums. For example, the grid
            // 1,2,3 / 6,9,18 / 27,1,2 gives rows 6, 33, 30 and columns 34, 12, 23.
            _Sudoku.HintNumList[0] = init[0] + init[1] + init[2];
            _Sudoku.HintNumList[1] = init[3] + init[4] + init[5];
            _Sudoku.HintNumList[2] = init[6] + init[7] + init[8];
            _Sudoku.HintNumList[3] = init[0] + init[3] + init[6];
            _Sudoku.HintNumList[4] = init[1] + init[4] + init[7];
            _Sudoku.HintNumList[5] = init[2] + init[5] + init[8];
        }
    }
}
