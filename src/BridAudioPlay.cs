/*
 * Plays this object's AudioSource clip a limited number of times, starting when the in-game clock
 * reaches a set second of the day. It destroys its own object once those plays are used up or once
 * the world clock passes 14400. All work happens in Update, and only while TimeSchedule reports
 * that time is running; the GameSystem sound settings gate playback and set the volume every
 * frame.
 */
using UnityEngine;

public class BridAudioPlay : MonoBehaviour {

    int PlayTimes = 0;
    long NextPlayTime = 0;

    bool IsLoop = false;

    bool IsPlay = true;
    bool IsStart = false;

    WorldBaseInfo WorldInfo;
    AudioSource ThisAudio;
    GameSystem GSystem;

    public void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();
        ThisAudio = transform.GetComponent<AudioSource>();
        // Seven plays in total. IsLoop and IsPlay keep their initial values in this class, so
        // every Play call counts down once.
        PlayTimes = 7;
        NextPlayTime = 1200;
    }

    void Update()
    {
        if (TimeSchedule.Me.GetTimeIsRun())
        {
            if (WorldInfo == null)
            {
                WorldInfo = PlayerData.Me.GetWorldInfo();
            }

            if (WorldInfo.TheWorldTimeLong > 14400)
            {
                Destroy(gameObject);
            }

            if (ThisAudio.clip != null)
            {
                //播放状态
                if (GSystem.IsOpenSound)
                {
                    ThisAudio.volume = float.Parse(GSystem.SoundVolume);

                    if (!ThisAudio.isPlaying)
                    {
                        if (PlayTimes <= 0)
                        {
                            Destroy(gameObject);
                        }

                        // Second of the current day. For example, world time 87000 gives 600,
                        // which is outside the window that opens at 1200.
                        long TempTime = WorldInfo.TheWorldTimeLong % 86400;

                        // Playback first starts between seconds 1200 and 1299 of the day. Once
                        // IsStart is set the window no longer matters, and the clip is replayed
                        // each time it finishes until PlayTimes runs out.
                        if ((TempTime >= NextPlayTime && TempTime - NextPlayTime < 100) || IsStart)
                        {
                            if (IsPlay)
                            {
                                ThisAudio.Play();

                                IsStart = true;

                                if (!IsLoop)
                                {
                                    PlayTimes--;
                                }
                            }
                        }
                    }
                }
                else
                {
                    ThisAudio.Stop();
                }
            }
        }
    }
}
