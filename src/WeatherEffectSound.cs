/*
 * Keeps a weather sound in step with the world's WeatherID each frame while music is enabled. IDs
 * 56 and 60 share the clip named "56", and ID 59 uses clip "59". Any other weather, or music being
 * off, stops playback.
 */
using UnityEngine;

//在世界地图生成播放雨雪音效的物件
public class WeatherEffectSound : MonoBehaviour {
    private AudioSource WeatherAudio;//播放雨声的组件
    private WorldBaseInfo WorldInfo;//信息
    private GameSystem GSystem;//信息


	// Use this for initialization
	void Start ()
    {
        WeatherAudio = GetComponent<AudioSource>();
        WorldInfo = PlayerData.Me.GetWorldInfo();
        GSystem = PlayerData.Me.GetGSystem();
    }



    //播放下雨 下雪 音效
    private void UpdateWeatherSound()
    {
        GSystem = PlayerData.Me.GetGSystem();
        if (GSystem.IsOpenMusic == true)//需要播放音效
        {
            //是否需要更新地图信息
            if (WorldInfo == null || WorldInfo.WeatherID == 0)
            {
                WorldInfo = PlayerData.Me.GetWorldInfo();
            }
            else
            {
                //变更音效
                int ThisVoiceID = WorldInfo.WeatherID;
                if (ThisVoiceID == 56 || ThisVoiceID == 59 || ThisVoiceID == 60)
                {
                    if (ThisVoiceID == 60)
                    {
                        ThisVoiceID = 56;
                    }
                    // The clip is swapped only when its name differs from the wanted ID, so
                    // playback does not restart every frame. A clip that has stopped is simply
                    // played again.
                    if (WeatherAudio.clip == null || WeatherAudio.clip.name != ("" + ThisVoiceID))
                    {
                        AudioClip tempClip = LoadMusic.GetWeatherAudio("" + ThisVoiceID);
                        WeatherAudio.clip = tempClip;
                        if (tempClip != null)
                        {
                            WeatherAudio.Play();
                        }
                    }
                    else if (WeatherAudio.clip != null && WeatherAudio.isPlaying == false)
                    {
                        WeatherAudio.Play();
                    }
                }
                else if (WeatherAudio.isPlaying)//关闭音效
                {
                    WeatherAudio.Stop();
                }

            }
        }else if (WeatherAudio.isPlaying)//关闭音效
        {
            WeatherAudio.Stop();
        }
    }

    // Update is called once per frame
    void Update () {
        UpdateWeatherSound();//更新天气音效
    }
}
