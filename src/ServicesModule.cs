/*
 * Static helpers for play-time limits. UpdatePlayTime uses TodayPlayTime for the running total and
 * IsNight for the clock hour. It opens AntiAddictionPanel in mode 2 when play time is too long, or
 * in mode 1 at night. The component itself does nothing per frame.
 */
using UnityEngine;
using CSV;
using Utils;

public class ServicesModule : MonoBehaviour
{
    void Start()
    {

    }

    public static long TodayPlayTime(GameSystem GSystem)
    {
        TimeSystem TSystem = PlayerData.Me.GetTimeSystem();
        if (TSystem.RealTime > 0)
        {
            // The current time is RealTime plus the seconds of Time.time that have passed since
            // IntoGameTime.
            double RealTime = TSystem.RealTime + (Time.time - TSystem.IntoGameTime);

            // The first call stores the current time as LoginTime, so the session part starts at
            // zero.
            if (GSystem.userInformation.LoginTime == "0")
            {
                GSystem.userInformation.LoginTime = string.Empty + (long)RealTime;
            }
            // todayOnlineTime is divided by 60000 and the session seconds by 60. For 3600000 and
            // 1200 seconds this gives 60 + 20 = 80, which is under the limit of 90.
            return long.Parse(GSystem.LoginCallBack.todayOnlineTime) / 60000 + ((long)RealTime - long.Parse(GSystem.userInformation.LoginTime)) / 60;
        }

        return 0;
    }

    public static bool IsNight()
    {
        int Hour = TimeFormat.GetNowHour();

        // Hours 22 and 23 and hours 0 to 8 inclusive count as night, so hour 8 returns true and
        // hour 9 returns false.
        if (Hour >= 22 || Hour <= 8)
        {
            return true;
        }

        return false;
    }

    public static void UpdatePlayTime()
    {
        if (PlayerData.Me.IsOpenServiceSystem)
        {
            GameSystem GSystem = PlayerData.Me.GetGSystem();

            if (GSystem.LoginCallBack.isNeedAuth && GSystem.userInformation.age < 18)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                }
                else
                {
                    if (PlayerData.Me.GetTimeSystem().RealTime > 0)
                    {
                        if (TodayPlayTime(GSystem) > 90)
                        {
                            // The Me null check stops a second panel from opening while one is
                            // already up.
                            if (AntiAddictionPanel.Me == null)
                            {
                                //弹出防沉迷
                                LoadPanel.AddPanel("AntiAddictionPanel");
                                AntiAddictionPanel.Me.Init(2);
                            }
                        }
                        else
                        {
                            if (IsNight())
                            {
                                if (AntiAddictionPanel.Me == null)
                                {
                                    //弹出防沉迷
                                    LoadPanel.AddPanel("AntiAddictionPanel");
                                    AntiAddictionPanel.Me.Init(1);
                                }
                            }
                        }

                    }
                }
            }
        }
    }


    void Update()
    {

    }
}
