using UnityEngine;

/// <summary>
/// Every loader loads the clip named by the given name from a fixed Resources folder under
/// "Music/". A missing clip yields null, and the loader logs the folder and name.
/// </summary>
public class LoadMusic : MonoBehaviour
{
	static AudioClip GetAudio(string Folder, string Name)
	{
		AudioClip clip = Resources.Load<AudioClip>("Music/" + Folder + "/" + Name);
		if (clip == null)
		{
			Log.Error(Folder + "未查找到音频" + Name);
		}
		return clip;
	}

	/// <summary>
	/// 背景音乐
	/// </summary>
	public static AudioClip GetBGAudio(string Name)
	{
		return GetAudio("BG", Name);
	}

	/// <summary>
	/// 怪兽出生音效
	/// </summary>
	public static AudioClip GetMonsterAudio(string Name)
	{
		return GetAudio("Monster", Name);
	}

	/// <summary>
	/// 怪兽攻击音效
	/// </summary>
	public static AudioClip GetMonsterAtt(string Name)
	{
		return GetAudio("MonsterAtt", Name);
	}

	/// <summary>
	/// 怪兽受伤音效
	/// </summary>
	public static AudioClip GetMonsterInjure(string Name)
	{
		return GetAudio("MonsterInjure", Name);
	}

	/// <summary>
	/// 玩家攻击音效
	/// </summary>
	public static AudioClip GetPlayerAtt(string Name)
	{
		return GetAudio("PlayerAtt", Name);
	}

	/// <summary>
	/// 玩家受伤音效
	/// </summary>
	public static AudioClip GetPlayerInjure(string Name)
	{
		return GetAudio("PlayerInjure", Name);
	}

	/// <summary>
	/// 其他音效
	/// </summary>
	public static AudioClip GetOtherSound(string Name)
	{
		return GetAudio("Other", Name);
	}

	/// <summary>
	/// 天气音效
	/// </summary>
	public static AudioClip GetWeatherAudio(string Name)
	{
		return GetAudio("Weather", Name);
	}
}
