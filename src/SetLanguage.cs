/*
 * Logs the system language and maps it to a code: 1 for Traditional Chinese, and 0 for Simplified
 * Chinese and every other language.
 */
using UnityEngine;

public class SetLanguage : MonoBehaviour {

	/// <summary>
    /// 0-简体 1-繁体
    /// </summary>
    /// <returns></returns>
    public static int GetLanguage()
    {
        string language = Application.systemLanguage.ToString();

        Debug.Log(language);

        if (language == "ChineseSimplified")
        {
            return 0;
        }
        else if (language == "ChineseTraditional")
        {
            return 1;
        }

        return 0;


    }
}
