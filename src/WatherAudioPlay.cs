/*
 * Schedules and plays one weather sound from the voice_def table on this object's AudioSource.
 * Init loads the clip and calls SetInfo. SetInfo picks the next start time in seconds into the
 * world day, the number of repeats, and a random roll against the current weather's weight. Update
 * starts playback once world time reaches that point and keeps repeating while IsStart is set. It
 * reschedules through SetInfo when the repeats run out, when a roll fails, or while the hero
 * sleeps.
 */
using UnityEngine;

public class WatherAudioPlay : MonoBehaviour {
    private int PlayTimes=0;//播放次数
    private long NextPlayTime = 0;//下次播放时间
    private bool  IsLoop=false;//是否永久播放
    private int ThisVoiceID;
    private bool IsPlay=true;
    private CSV.voice_def Vdef;//表结构
    private WorldBaseInfo WorldInfo;
    private AudioSource ThisAudio;
    private GameSystem GSystem;
    private bool IsStart = false;

	// Use this for initialization
	void Start () {
       
	}

    public void Init(int VoiceID)
    {
        GSystem = PlayerData.Me.GetGSystem();
        Vdef = CSV.voice_def.Get(VoiceID);//表读取
        ThisAudio = GetComponent<AudioSource>();//组件
        ThisAudio.clip = LoadMusic.GetWeatherAudio(Vdef.name);
        ThisAudio.Stop();
        ThisVoiceID = VoiceID;
        WorldInfo = PlayerData.Me.GetWorldInfo();//地图信息
        SetInfo();

    }
    private bool IsPlayer(CSV.voice_def Vdef)
    {
        // WeatherID is offset by 55 to index weather_para, so WeatherID 56 reads entry 1.
        // Range(1,10000) yields 1 to 9999. A weight of 5000 therefore plays on 4999 of 9999 rolls,
        // and a weight above 9999 always plays.
        int Radio = Vdef.weather_para[WorldInfo.WeatherID - 55];//天气区分权重
        int Random = UnityEngine.Random.Range(1,10000);//随机比较权重
        if (Random < Radio) {
            return true;
        } else {
            return false;
        }
    }
    //下次播放时间
    private void SetInfo()
    {
        IsStart = false;
        long hour = WorldInfo.TheWorldTimeLong%86400;//一天绝对时间
        int CurHour = 0;

        NextPlayTime=0;

        if (Vdef.type == 1)
        {
            if (Vdef.type_para2.Length == 1)
            {
                CurHour=0;
                if (Vdef.type_para2[0] == -1)
                {
                    IsLoop=true;
                }
            }
            else{
                // Integer Random.Range excludes its upper bound, so the delay lies between
                // type_para2[0] and type_para2[1] - 1.
                CurHour += UnityEngine.Random.Range(Vdef.type_para2[0],Vdef.type_para2[1]);
            }
            //开始播放时间与当前绝对时间比较
            if(Vdef.type_para1.Length==1 && Vdef.type_para1[0] == -1){
                NextPlayTime = (hour + CurHour) % 86400;
            }else{
                int st=Vdef.type_para1[0];
                int et = Vdef.type_para1[1];
                // et < st means the window wraps past midnight. With st 72000 and et 21600, hour
                // 3600 is inside and starts at hour plus the delay. Hour 43200 is outside and
                // waits for st plus the delay.
                if (et < st)
                {

                    if (hour > st || hour < et)
                    {
                        NextPlayTime = hour + CurHour;
                    }
                    else
                    {
                        NextPlayTime = st + CurHour;
                    }
                }
                else
                {
                    if (hour < st || hour > et)
                    {
                        NextPlayTime = st + CurHour;
                    }
                    else
                    {
                        NextPlayTime = hour + CurHour;
                    }
                }

                NextPlayTime = NextPlayTime % 86400;
            }
            //最大循环次数
            if(Vdef.type_para3.Length>1){
                // The +1 makes the upper repeat count inclusive. With fewer than two entries,
                // PlayTimes keeps its previous value.
                PlayTimes=UnityEngine.Random.Range(Vdef.type_para3[0],Vdef.type_para3[1]+1);
            }
        }
        else {
            IsLoop = false;
            #region 判断下次时间
            // Picks the first listed time later than now. If none is later, NextPlayTime stays 0.
            for(int i=0;i<Vdef.type_para1.Length;i++)
            {
                if (hour < Vdef.type_para1[i])
                {
                    NextPlayTime = Vdef.type_para1[i]; break;
                }
            }
            #endregion
            #region 循环次数
            if (Vdef.type_para3.Length > 1)
            {
                PlayTimes = UnityEngine.Random.Range(Vdef.type_para3[0], Vdef.type_para3[1] + 1);
            }
            #endregion
        }
        IsPlay = IsPlayer(Vdef);

    }

    private void SetAuidoInfo(){
        ThisAudio.loop=IsLoop;
    }
	
	// Update is called once per frame
    void Update()
    {
        if (ThisAudio.clip != null)
        {
            if (GSystem.IsOpenSound == true)
            {
                if (PlayerData.Me.GetHero().heroState.IsSleep==false)
                {
                    ThisAudio.volume = float.Parse(GSystem.SoundVolume);
                    if (ThisAudio.isPlaying != true)
                    {
                        long hour = WorldInfo.TheWorldTimeLong % 86400;
                        // && binds before ||. A new cycle starts only in the 100 seconds after
                        // NextPlayTime: a NextPlayTime of 3600 matches hours 3600 to 3699. IsStart
                        // lets each later repeat begin as soon as the previous one ends.
                        if (hour >= NextPlayTime && hour - NextPlayTime < 100 || IsStart == true)
                        {

                            if (IsPlay == true)
                            {
                                SetAuidoInfo();
                                ThisAudio.Play();
                                // Voice 20 also opens ThunderPanel if it is not already showing.
                                if (ThisVoiceID == 20 && !LoadPanel.PanelIsActive("ThunderPanel"))
                                {
                                    LoadPanel.AddPanel("ThunderPanel");
                                }
                                IsStart = true;
                                if (IsLoop == false)
                                {
                                    PlayTimes--;
                                    if (PlayTimes <= 0)
                                    {
                                        SetInfo();
                                    }
                                }
                            }
                            else
                            {
                                SetInfo();
                            }
                        }
                    }
                }
                else
                {
                    // While the hero sleeps, nothing plays and the schedule is recomputed every
                    // frame.
                    SetInfo();
                }

            }
            else
            {
                ThisAudio.Stop();
            }
        }

    }
}
