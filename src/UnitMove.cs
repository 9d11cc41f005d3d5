/*
 * Drives a combat unit's on-screen actions as a small state machine stepped from Update. The unit
 * walks to its fight position, pauses, plays a short lunge-and-return attack, walks back, and
 * reports through callbacks. SetActionState sets the starting state and both callbacks.
 * AttActiveEvent fires when the lunge ends, and FightActiveEvent fires when the unit is back at
 * its start. Damage numbers appear as text clones above the unit; numbers that arrive too close
 * together are queued and released over time. Nothing advances while TimeSchedule reports a
 * time-out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UnitMove : MonoBehaviour
{
    /// <summary>
    /// 战斗状态
    /// </summary>
    FightState fightState;

    /// <summary>
    /// Holds damage strings that arrived too soon after the previous one; Update shows them later,
    /// one at a time.
    /// </summary>
    List<string> DamageStringList = new List<string>();

    //单位战斗位置
    public Vector2 StartPostion;

    public Vector2 FightPosition;

    /// <summary>
    /// Where the current walk began. Vector2.zero means no walk is in progress, so the next frame
    /// records the current position.
    /// </summary>
    Vector2 MoveStartPostion;

    public event FightActiveCallbackDelegate FightActiveEvent;
    public event FightActiveCallbackDelegate AttActiveEvent;

    void Start()
    {
    }

    /// <summary>
    /// The events are replaced rather than added to, so only the latest callbacks fire.
    /// GoToFightPosition or GoToStartPostion starts a walk, and Att starts an attack.
    /// </summary>
    public void SetActionState(FightState StateID, FightActiveCallbackDelegate Attcallback, FightActiveCallbackDelegate callback, bool Accuracy = true)
    {
        fightState = StateID;
        FightActiveEvent = callback;
        AttActiveEvent = Attcallback;
    }

    /// <summary>
    /// 移动到战胜位置
    /// </summary>
    void MoveToFightPosition()
    {
        if (MoveStartPostion == Vector2.zero)
        {
            MoveStartPostion = new Vector2(transform.localPosition.x, transform.localPosition.y);
        }

        //目标
        Vector2 MoveTargetPostion = transform.localPosition;

        Vector2 ArriveTargetPostion;

        if (fightState == FightState.GoToFightPosition)
        {
            ArriveTargetPostion = FightPosition;
        }
        else
        {
            ArriveTargetPostion = StartPostion;
        }

        // The direction is fixed from where the walk began, so each frame moves along the same
        // line at 900 units per second.
        Vector2 dir = (MoveStartPostion - ArriveTargetPostion).normalized;
        //下一帧的位置
        float temp_speed = 900.0f;
        Vector2 MoveSartTargetPostion = MoveTargetPostion - dir * temp_speed * Time.deltaTime;
        
        //当前的节点距离
        float MoveTargetPointDedge = GetSceneInfo.GetDistance(MoveTargetPostion, ArriveTargetPostion);
        float MoveSartTargetPostionDedge = GetSceneInfo.GetDistance(MoveSartTargetPostion, ArriveTargetPostion);

        // Steps while the next position is closer to the target than the current one. Once a step
        // would not get closer because it would overshoot, the unit snaps to the target.
        if (MoveTargetPointDedge > MoveSartTargetPostionDedge)
        {
            transform.localPosition = MoveSartTargetPostion;
        }
        else
        {
            transform.localPosition = ArriveTargetPostion;
            MoveStartPostion = Vector2.zero;

            if (fightState == FightState.GoToFightPosition)
            {
                fightState = FightState.None;
                // Arriving at the fight position waits 0.1 seconds before attacking. Arriving back
                // at the start clears the state and fires FightActiveEvent.
                StartCoroutine(WaitAtt());
            }
            else
            {
                fightState = FightState.None;
                if (FightActiveEvent != null)
                {
                    FightActiveEvent.Invoke();
                }
            }
        }
    }

    IEnumerator WaitAtt()
    {
        yield return new WaitForSeconds(0.1f);
        fightState = FightState.Att;
    }

    Vector2 OldPosition;
    bool HasOldPosition = false;
    bool IsAtt = false;

    void AttAnimation()
    {
        if (!IsAtt)
        {
            {
                // On the first frame of an attack, remembers the resting position and plays the
                // attack sound: type 1 for a unit named Player, 3 for Boss, and 2 for any other
                // name.
                if (!HasOldPosition)
                {
                    OldPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);
                    HasOldPosition = true;

                    //VideoAudio
                    int AttAudioType;
					
                    if (transform.name == "Player")
                    {
                        AttAudioType = 1;
                    }
                    else if (transform.name == "Boss")
                    {
                        AttAudioType = 3;
                    }
                    else
                    {
                        AttAudioType = 2;
                    }

                    if (FightEventPanel.Me != null)
                    {
                        FightEventPanel.Me.AttAudio(AttAudioType);
                    }
                }

                //目标
                Vector2 MoveTargetPostion;

                // The lunge goes 15 units right and up, or left and up for the Boss. That is about
                // 21.2 units at 200 per second, roughly 0.11 seconds each way.
                if (transform.name != "Boss")
                {
                    MoveTargetPostion = new Vector2(OldPosition.x + 15, OldPosition.y + 15);
                }
                else
                {
                    MoveTargetPostion = new Vector2(OldPosition.x - 15, OldPosition.y + 15);
                }

                Vector2 dir = (OldPosition - MoveTargetPostion).normalized;
                //下一帧的位置
                float temp_speed = 200.0f;
                Vector2 MoveSartTargetPostion = new Vector2(transform.localPosition.x, transform.localPosition.y) - dir * temp_speed * Time.deltaTime;

                //当前的节点距离
                float MoveTargetPointDedge = GetSceneInfo.GetDistance(transform.localPosition, MoveTargetPostion);
                float MoveSartTargetPostionDedge = GetSceneInfo.GetDistance(MoveSartTargetPostion, MoveTargetPostion);


                if (MoveTargetPointDedge > MoveSartTargetPostionDedge)
                {
                    transform.localPosition = MoveSartTargetPostion;
                }
                else
                {
                    transform.localPosition = MoveTargetPostion;
                    IsAtt = true;
                }
            }
        }
        else
        {
            //目标
            Vector2 MoveTargetPostion = OldPosition;

            Vector2 MoveStartTargetPositiom = transform.localPosition;

            Vector2 dir = (MoveStartTargetPositiom - MoveTargetPostion).normalized;
            //下一帧的位置
            float temp_speed = 200.0f;
            Vector2 MoveNextTargetPostion = MoveStartTargetPositiom - dir * temp_speed * Time.deltaTime;

            //当前的节点距离
            float MoveTargetPointDedge = GetSceneInfo.GetDistance(MoveStartTargetPositiom, MoveTargetPostion);
            float MoveSartTargetPostionDedge = GetSceneInfo.GetDistance(MoveNextTargetPostion, MoveTargetPostion);

            if (MoveTargetPointDedge > MoveSartTargetPostionDedge)
            {
                transform.localPosition = MoveNextTargetPostion;
            }
            else
            {
                transform.localPosition = MoveTargetPostion;

                // Snaps back to the remembered position and clears the attack flags so the next
                // Att state starts a fresh lunge. It then switches to walking home before invoking
                // AttActiveEvent.
                transform.localPosition = OldPosition;
                OldPosition = Vector2.zero;
                HasOldPosition = false;
                IsAtt = false;

                fightState = FightState.GoToStartPostion;

                if (AttActiveEvent != null)
                {
                    AttActiveEvent.Invoke();
                }
            }
        }
    }

    float LastAddDamageTime = 0;

    public void AddDamegeText(string info)
    {
        // Only the part before the first '|' is shown. Calls within 0.1 seconds of the last shown
        // number are queued instead.
        if (Time.time - LastAddDamageTime > 0.1f)
        {
            string[] InfoArr = info.Split('|');

            // Clones the template named Damage from the parent, activates it and reparents it to
            // this unit.
            Transform DamageTrarnsform = Instantiate(transform.parent.Find("Damage"));
            DamageTrarnsform.GetComponent<Text>().text = InfoArr[0];
            DamageTrarnsform.gameObject.SetActive(true);
            DamageTrarnsform.SetParent(transform);

            //伤害随机位置
            int RandAxisX = Random.Range(-1, 2) * 20;
            DamageTrarnsform.localPosition = new Vector3(RandAxisX, 60, 0);
            DamageTrarnsform.localScale = Vector3.one;
            // A unit mirrored with x scale -1 also mirrors its child text, so the clone is flipped
            // back to read normally.
            if (transform.localScale.x == -1)
            {
                DamageTrarnsform.localScale = new Vector3(-1, 1, 1);
            }
            LastAddDamageTime = Time.time;
        }
        else
        {
            DamageStringList.Add(info);
        }

    }

    void Update()
    {
        if (!TimeSchedule.Me.GetIsTimeOut())
        {
            if (fightState == FightState.Att)
            {
                AttAnimation();
            }
            else if (fightState == FightState.GoToFightPosition || fightState == FightState.GoToStartPostion)
            {
                MoveToFightPosition();
            }

            if (DamageStringList.Count > 0)
            {
                // Queued numbers are released every 0.5 seconds. That gap exceeds the 0.1 second
                // throttle, so AddDamegeText shows each one instead of queueing it again.
                if (Time.time - LastAddDamageTime > 0.5f)
                {
                    AddDamegeText(DamageStringList[0]);
                    DamageStringList.RemoveAt(0);
                }
            }
        }
    }
}
