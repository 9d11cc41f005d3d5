/*
 * Plays music and sound effects through a fixed set of child AudioSources, one per channel such as
 * background, event background, monster, pet, player, movement and button clicks. Awake binds each
 * channel by child name, and SetGSystem must run before any other public call, because volume and
 * the play methods read the settings object it stores. Music channels follow the music switch and
 * volume, effect channels the sound switch and volume. InitWeatherSound builds one weather item
 * per nonzero weather ID for the current map and season.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeatherAudionInfo
{
	public int ID;
	public int playTimes;
	public long playerTimes;
	public bool IsLoop;

}
public class AudioPanel : MonoBehaviour
{ 
    /// <summary>
    /// Set in Awake, so Me returns the most recently awakened AudioPanel.
    /// </summary>
    static AudioPanel ms_me;

    AudioSource OtherSound;

	public static AudioPanel Me
	{
		get { return ms_me; }
	}

	AudioSource BGAudio;
	AudioSource PetAudio;
	AudioSource EventBGAudio;
	AudioSource UIOverAudio;
	AudioSource SeasonAudio;
	AudioSource WeatherAudio;
	AudioSource MonsterAudio;
	AudioSource PlayerAudio;
	AudioSource MoveAudio;
	AudioSource ClickBtnAudio;
	Transform WeatherItemTrans;
	Transform WeatherListTrans;
	GameSystem GSystem;
	List<WeatherAudionInfo> WeatherAudionList = new List<WeatherAudionInfo>();
	WorldBaseInfo WorldInfo;
	/// <summary>
	/// Each channel is looked up by child name; a missing child makes transform.Find return null
	/// and the GetComponent call throw. WorldInfo is read only here, so PlayerData.Me must already
	/// hold world data when this object wakes.
	/// </summary>
	void Awake ()
	{
		ms_me = this;
		BGAudio = transform.Find("BG").GetComponent<AudioSource>();
		EventBGAudio = transform.Find("EventBG").GetComponent<AudioSource>();
        UIOverAudio = transform.Find("UIOver").GetComponent<AudioSource>();
        SeasonAudio = transform.Find("Season").GetComponent<AudioSource>();
        WeatherAudio = transform.Find("Weather").GetComponent<AudioSource>();
        MonsterAudio = transform.Find("Monster").GetComponent<AudioSource>();
        PetAudio = transform.Find("Pet").GetComponent<AudioSource>();
        PlayerAudio = transform.Find("Player").GetComponent<AudioSource>();
        MoveAudio = transform.Find("Move").GetComponent<AudioSource>();
        ClickBtnAudio = transform.Find("ClickBtn").GetComponent<AudioSource>();
        OtherSound = transform.Find("OtherSound").GetComponent<AudioSource>();
        WorldInfo = PlayerData.Me.GetWorldInfo();
		WeatherItemTrans = transform.Find("WeatherItem");
		WeatherListTrans = transform.Find("WeatherList");
    }



	void Start () 
	{
	}

	public void SetVolume()
	{
		// Background, season, weather and event music take MusicVolume; every other channel takes
		// SoundVolume. Both are strings parsed with float.Parse, which throws if either is not a
		// number, and GSystem stays null until SetGSystem has run.
		BGAudio.volume = float.Parse(GSystem.MusicVolume);
		UIOverAudio.volume =float.Parse( GSystem.SoundVolume);
		SeasonAudio.volume = float.Parse(GSystem.MusicVolume);
		WeatherAudio.volume = float.Parse(GSystem.MusicVolume);
		EventBGAudio.volume = float.Parse(GSystem.MusicVolume);
		MonsterAudio.volume = float.Parse(GSystem.SoundVolume);
		PlayerAudio.volume = float.Parse(GSystem.SoundVolume);
		PetAudio.volume = float.Parse(GSystem.SoundVolume);
		MoveAudio.volume = float.Parse(GSystem.SoundVolume);
		ClickBtnAudio.volume = float.Parse(GSystem.SoundVolume);
		OtherSound.volume = float.Parse(GSystem.SoundVolume);
	}

	public void SetGSystem()
	{
		GSystem = PlayerData.Me.GetGSystem();
		SetVolume();
	}



	public void SetEventBGAudio(string BGName)
    {
	    // With music switched off the call does nothing, so a track that is already playing keeps
	    // playing.
	    if(GSystem.IsOpenMusic)
	    {
		    // A new name loads and starts the event clip; the same name only restarts it if it has
		    // stopped. Either way the normal background is paused rather than stopped, so it keeps
		    // its position for a later Play.
		    if (EventBGAudio.clip == null || EventBGAudio.clip.name!=BGName)
		    {
			   EventBGAudio.clip = LoadMusic.GetBGAudio(BGName);
			    EventBGAudio.Play();
			    BGAudio.Pause();
		    }
		    else if (!EventBGAudio.isPlaying)
		    {
			    EventBGAudio.Play();
			    BGAudio.Pause();
		    }
	    }
    }
	
	public void SetBGAudio(string BGName)
    {

	    if(GSystem.IsOpenMusic)
	    {

		    // Mirrors SetEventBGAudio, except that the event track is stopped, not paused, so it
		    // starts from the beginning next time.
		    if (BGAudio.clip == null || BGAudio.clip.name!=BGName)
		    {

			    BGAudio.clip = LoadMusic.GetBGAudio(BGName);
			    BGAudio.Play();
			    EventBGAudio.Stop();
		    }
		    else if (!BGAudio.isPlaying)
		    {
			    BGAudio.Play();
			    EventBGAudio.Stop();
		    }
	    }
	   

    }




	public void SetWeatherAudio(int WeatherID)
	{
	}


	public void StopWeatherAudio()
	{
		WeatherAudio.Stop();
		
	}

	//得到怪兽对应的出生音效
    public void SetMonsterAudio(string Name)
    {
	    if(GSystem.IsOpenSound)
	    {
		    AudioClip Aclip = LoadMusic.GetMonsterAudio(Name);
		    // Spawn, attack and injury sounds share the one MonsterAudio source: a different clip
		    // cuts off the current one, while the same clip is left to finish and is only replayed
		    // once it has stopped.
		    if (MonsterAudio.clip == null || MonsterAudio.clip !=Aclip)
		    {
			    MonsterAudio.clip = Aclip;
			    MonsterAudio.Play();
			 

		    }
		    else if(!MonsterAudio.isPlaying)
		    {
			    MonsterAudio.Play();

		    }
	    }
	    
    }
	//得到怪兽对应的攻击音效
    public void SetMonsterAtt(string Name)
    {
	    if(GSystem.IsOpenSound)
	    {
		    AudioClip Aclip = LoadMusic.GetMonsterAtt(Name);
		    if (MonsterAudio.clip == null || MonsterAudio.clip !=Aclip)
		    {
			    MonsterAudio.clip = Aclip;
			    MonsterAudio.Play();

		    }
		    else if(!MonsterAudio.isPlaying)
		    {
			    MonsterAudio.Play();

		    }
	    }
	    
    }
	//得到怪兽对应的受伤音效
    public void SetMonsterInjure(string Name)
    {
	    if(GSystem.IsOpenSound)
	    {
		    AudioClip Aclip = LoadMusic.GetMonsterInjure(Name);
		    if (MonsterAudio.clip == null || MonsterAudio.clip !=Aclip)
		    {
			    MonsterAudio.clip = Aclip;
			    MonsterAudio.Play();

		    }
		    else if(!MonsterAudio.isPlaying)
		    {
			    MonsterAudio.Play();

		    }
	    }
	    
    }
    //得到怪兽对应的攻击音效
    public void SetPetAtt(string Name)
    {
	    if(GSystem.IsOpenSound)
	    {
		    // Pet attacks use the monster attack clip for the given name, but play on PetAudio, so
		    // they don't cut off a monster sound.
		    AudioClip Aclip = LoadMusic.GetMonsterAtt(Name);
		    if (PetAudio.clip == null || PetAudio.clip !=Aclip)
		    {
			    PetAudio.clip = Aclip;
			    PetAudio.Play();

		    }
		    else if(!PetAudio.isPlaying)
		    {
			    PetAudio.Play();

		    }
	    }
	    
    }
	//得到怪兽对应的受伤音效
    public void SetPetInjure(string Name)
    {
	    if(GSystem.IsOpenSound)
	    {
		    AudioClip Aclip = LoadMusic.GetMonsterInjure(Name);
		    if (PetAudio.clip == null || PetAudio.clip !=Aclip)
		    {
			    PetAudio.clip = Aclip;
			    PetAudio.Play();

		    }
		    else if(!PetAudio.isPlaying)
		    {
			    PetAudio.Play();

		    }
	    }
	    
    }
    //得到玩家对应的攻击音效
    public void SetPlayerAtt(string Name)
    {
	    if(GSystem.IsOpenSound)
	    {
		    AudioClip Aclip = LoadMusic.GetPlayerAtt(Name);
		    // Player attack and injury sounds share PlayerAudio, with the same replace-or-resume
		    // rule as the monster channel.
		    if (PlayerAudio.clip == null || PlayerAudio.clip !=Aclip)
		    {
			    PlayerAudio.clip = Aclip;
			    PlayerAudio.Play();

		    }
		    else if(!PlayerAudio.isPlaying)
		    {
			    PlayerAudio.Play();

		    }
	    }
	   
    }
	//得到玩家对应的受伤音效
    public void SetPlayerInjure(string Name)
    {
	    if(GSystem.IsOpenSound)
	    {
		    AudioClip Aclip = LoadMusic.GetPlayerInjure(Name);
		    if (PlayerAudio.clip == null || PlayerAudio.clip !=Aclip)
		    {
			    PlayerAudio.clip = Aclip;
			    PlayerAudio.Play();

		    }
		    else if(!PlayerAudio.isPlaying)
		    {
			    PlayerAudio.Play();

		    }
	    }
	    
    }

    public void SetOtherSound(string Name)
    {
	    if(GSystem.IsOpenSound)
	    {
		    AudioClip Aclip = LoadMusic.GetOtherSound(Name);
		    if (OtherSound.clip == null || OtherSound.clip !=Aclip)
		    {
			    OtherSound.clip = Aclip;
			    OtherSound.Play();

		    }
		    else if(!OtherSound.isPlaying)
		    {
			    OtherSound.Play();

		    }
	    }
	    
    }

    public void StopOtherSound()
    {
	    if (OtherSound.isPlaying)
	    {
		    OtherSound.Stop();
	    }
    }
	
    public void PlayMovAudio()
    {
	    // Leaves MoveAudio running if it is already playing, so calling this every frame doesn't
	    // restart the clip.
	    if(GSystem.IsOpenSound)
			if (!MoveAudio.isPlaying)
			{
				MoveAudio.Play();
			}
	    
    }
	public void StopMoveAudio()
    {
		if (MoveAudio.isPlaying)
		{
			MoveAudio.Stop();
		}
    }
    public void SetUIOverAudio()
    {
	    if(GSystem.IsOpenSound)
	    {
		    // Calling Play on a source that is already playing restarts its preset clip from the
		    // start.
		    UIOverAudio.Play();

	    }
	  
	  
    }
	public void SetClickBtnAudio()
	{
		if(GSystem.IsOpenSound)
			ClickBtnAudio.Play();
	}
	public void StopAudioMusic()
	{
		BGAudio.Stop();
		SeasonAudio.Stop();
		WeatherAudio.Stop();
		
	}
	public void PlayAudioMusic()
	{
		// A live StartUIPanel selects the OldBG track, otherwise BG; both go through SetBGAudio
		// and so follow the music switch.
		if (StartUIPanel.Me != null)
		{
            SetBGAudio("OldBG");
        }
		else
		{
			SetBGAudio("BG");
		}
		
		SetWeatherAudio(PlayerData.Me.GetWorldInfo().WeatherID);
	}

	/// <summary>
	/// Rolls an integer from 1 to 9999, since Random.Range excludes its int maximum, and succeeds
	/// below the parameter found at the current WeatherID's offset from RainingWeather. For a
	/// parameter of 2500, 2499 of 9999 rolls succeed, about 25%.
	/// </summary>
	private bool IsPlayer(CSV.voice_def Vdef)
	{
        int para = Vdef.weather_para[WorldInfo.WeatherID - (int)WeahterState.RainingWeather];
		if (UnityEngine.Random.Range(1, 10000) < para)
		{
			return true;
		}
		return false;
	}
	public void InitWeatherSound()
	{
		// Old items are cleared first so that repeated calls don't stack lists.
		DeleteNoUsePanel.DeleteChild(WeatherListTrans);
		HeroInfo hero = PlayerData.Me.GetHero();
		CSV.instance_def instance = CSV.instance_def.Get(hero.MoveState.MapID);
		// With no instance row for the hero's map, the list stays empty.
		if (instance != null)
		{
			int[] WeatherArray ;
			// Spring maps to spring, sunny summer to summer and late summer to autumn; any other
			// season ID falls through to winter.
			if (WorldInfo.SeasonID == (int)SeahonStatus.HumiditySpring)
			{
                WeatherArray = instance.spring;
			}

			else if (WorldInfo.SeasonID == (int)SeahonStatus.SunnySummer)
			{
                WeatherArray = instance.summer;
			}else if (WorldInfo.SeasonID == (int)SeahonStatus.LastSummer)
			{
                WeatherArray = instance.autumn;
			}
			else
			{
                WeatherArray = instance.winter;
			}

			for (int i = 0; i < WeatherArray.Length; i++)
			{
				// Zero entries are skipped: for a spring array {3, 0, 5}, two items are cloned
				// from the WeatherItem template, activated and initialised with 3 and 5.
				if (WeatherArray[i] != 0)
				{
					Transform ThisSign = Instantiate(WeatherItemTrans);
					ThisSign.SetParent(WeatherListTrans);
					ThisSign.gameObject.SetActive(true);
					ThisSign.GetComponent<WatherAudioPlay>().Init(WeatherArray[i]);
				}
			}
		}
	}

    void Update()
    {
	 
   
    }
}
