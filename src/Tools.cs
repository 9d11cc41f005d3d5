/*
 * Static helpers that pick a language-specific segment from '#'-separated text, parse and clamp
 * the numbers typed into UI input fields for step, change and max controls, and format or sum
 * numbers with caps. The language index comes from the player's system settings. The methods share
 * no state and can be called in any order.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Security.Cryptography;

public class DescFormat : MonoBehaviour
{
    /// <summary>
    /// The value "0" means no text. Otherwise the segment at the player's language index is
    /// returned, so "Hi#Hola" with language 1 gives "Hola".
    /// </summary>
    public static string GetDesc(string info)
    {
        if (info == "0")
        {
            return string.Empty;
        }
        else
        {
            string[] strArr = info.Split('#');
            int language = PlayerData.Me.GetGSystem().language;
            return strArr[language];
        }
    }

    public static string GetWorldStockDesc(int ID)
    {
        // A missing record gives an empty string instead of a lookup into its description.
        CSV.word_stock data = CSV.word_stock.Get(ID);
        if (data != null)
        {
            return data.desc.Split('#')[PlayerData.Me.GetGSystem().language];
        }
        else
        {
            return string.Empty;
        }
    }
}

public class InputStringFormat : MonoBehaviour
{
    /// <summary>
    /// Empty text or text containing any '-' gives 0. Text longer than nine characters is capped,
    /// so "1234567890" becomes 999999999.
    /// </summary>
    public static int GetInputNum(string InputString)
    {
        if (InputString == string.Empty || InputString.Contains("-"))
        {
            return 0;
        }
        else if (InputString.Length > 9)
        {
            return 999999999;
        }
        else
        {
            return int.Parse(InputString);
        }
    }

    /// <summary>
    /// Unlike GetInputNum, there is no length cap here.
    /// </summary>
    public static long GetInputNum_long(string InputString)
    {
        if (InputString == string.Empty || InputString.Contains("-"))
        {
            return 0;
        }
        else
        {
            return long.Parse(InputString);
        }
    }

//输入增加
    public static int Input_Add(InputField input, int MaxNum)
    {
        // A negative MaxNum stands for a cap of 1000000.
        if (MaxNum < 0)
        {
            MaxNum = 1000000;
        }

        int number = int.Parse(input.text);
        // At the cap the field text is left as it is, and the current number is returned.
        if (number + 1 <= MaxNum)
        {
            number += 1;
            input.text = string.Empty + number;
        }

        return number;
    }
//输入减少
    public static int Input_Delete(InputField input, int MinNum)
    {
        int number = int.Parse(input.text);
        if (number - 1 >= MinNum)
        {
            number -= 1;
            input.text = string.Empty + number;
        }

        return number;
    }
//输入改变
    public static int Input_Change(InputField input, int MaxNum, int MinNum)
    {
        // A negative max becomes 1000000, and a max below MinNum is raised to it. With Max 3 and
        // Min 5, every input ends up as 5.
        if (MaxNum < 0)
        {
            MaxNum = 1000000;
        }
        else
        {
            if (MaxNum < MinNum)
            {
                MaxNum = MinNum;
            }
        }

        // Empty or negative text becomes 0 before clamping. The field is then always rewritten
        // with the clamped value.
        int number = GetInputNum(input.text);
        if (number > MaxNum)
        {
            number = MaxNum;
        }
        else
        {
            if (number < MinNum)
            {
                number = MinNum;
            }
        }
        input.text = string.Empty + number;

        return number;
    }
//输入最大值
    public static int Input_All(InputField input, int MaxNum)
    {
        // The field is overwritten with MaxNum whatever it held, and a negative MaxNum becomes 0.
        if (MaxNum < 0)
        {
            MaxNum = 0;
        }

        int number = int.Parse(input.text);
        {
            number = MaxNum;
            input.text = string.Empty + number;
        }

        return number;
    }
}

public class NumFormat : MonoBehaviour
{
//限制
    public static int NumLimit(int num)
    {
        return num;
    }
//数字格式化
    public static string NumStringFormat(int num)
    {
        // Values above 9999 are shown in thousands with two decimals, so 25000 becomes "25.00k".
        if (num > 9999)
        {
            return (num * 1.0f / 1000.0f).ToString("F2") + "k";
        }
        else
        {
            return string.Empty + num;
        }
    }
    public static float DataSum(float A, float B)
    {
        // B is dropped when it is negative or above game_para 17's para, and the sum is capped at
        // 2100000000.
        if (B > CSV.game_para.Get(17).para || B < 0)
        {
            B = 0;
        }
        float temp = A + B;
        if (temp > 2100000000f)
        {
            temp = 2100000000f;
        }
        return temp;
    }

    /// <summary>
    /// The checked addition only detects overflow and logs an error. The sum is not returned.
    /// </summary>
    public static void CheckOverflow(int a, int b)
    {
        int temp = 0;
        try
        {
            temp = checked(a + b);
        }
        catch (System.OverflowException)
        {
            Log.Error("数据溢出");
        }
    }
}
