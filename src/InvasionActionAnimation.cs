/*
 * Plays only the attack lunge for a unit, with no position layout, damage text or effects.
 * SetActionState stores the state and the completion callback. While the state is Att and
 * TimeSchedule reports no timeout, Update steps AttAnimation each frame. It moves the unit 15
 * units up and right at 200 units a second, brings it back to where it started, then sets the
 * state to None and invokes the callback.
 */
using UnityEngine;
using CSV;

public class InvasionActionAnimation : MonoBehaviour {

    HeroInfo hero = PlayerData.Me.GetHero();
    FightState ActionState;
    public event FightActiveCallbackDelegate FightActiveEvent;

    void Start()
    {

    }

    /// <summary>
    /// 动作初始化
    /// </summary>
    public void SetActionState(FightState StateID, int AttDirection, FightActiveCallbackDelegate callback)
    {
        ActionState = StateID;
        FightActiveEvent = callback;
    }

    //攻击动作
    Vector2 OldPosition = Vector2.zero;
    bool HasOldPosition = false;
    bool IsAtt = false;
    /// <summary>
    /// The lunge always goes up and to the right; the diagonal is about 21.2 units, so each half
    /// takes about 0.11 s.
    /// </summary>
    void AttAnimation()
    {
        if (IsAtt == false)
        {
            if (!HasOldPosition)
            {
                OldPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);
                HasOldPosition = true;
            }

            Vector2 AttTargetPostion = new Vector2(OldPosition.x + 15, OldPosition.y + 15);
            //设置方向，归一化
            Vector2 direction1 = (OldPosition - AttTargetPostion).normalized;
            float MoveSpeed = 200f;
            Vector2 MoveDirection = (Vector2)transform.localPosition - direction1 * MoveSpeed * Time.deltaTime;

            float Old_Distace = GetSceneInfo.GetDistance((Vector2)transform.localPosition, AttTargetPostion);
            float New_Distace = GetSceneInfo.GetDistance(MoveDirection, AttTargetPostion);

            // Arrival is when a step stops reducing the distance; the unit then snaps to the
            // target.
            if (Old_Distace > New_Distace)
            {
                transform.localPosition = MoveDirection;
            }
            else
            {
                transform.localPosition = AttTargetPostion;
                IsAtt = true;
            }
        }
        else
        {
            Vector2 OldPosition1 = OldPosition;
            Vector2 NewPosition1 = transform.localPosition;

            //设置方向，归一化
            Vector2 direction1 = (NewPosition1 - OldPosition1).normalized;
            float MoveSpeed = 200f;
            Vector2 MoveDirection = NewPosition1 - direction1 * MoveSpeed * Time.deltaTime;

            float Old_Distace = GetSceneInfo.GetDistance(NewPosition1, OldPosition1);
            float New_Distace = GetSceneInfo.GetDistance(MoveDirection, OldPosition1);

            if (Old_Distace > New_Distace)
            {
                transform.localPosition = MoveDirection;
            }
            else
            {
                transform.localPosition = OldPosition1;
                transform.localPosition = OldPosition;
                // Clearing the recorded flag makes the next attack record a new rest position.
                OldPosition = Vector2.zero;
                HasOldPosition = false;
                IsAtt = false;
                ActionState = FightState.None;

                if (FightActiveEvent != null)
                {
                    FightActiveEvent();
                }
            }
        }
    }


    void Update()
    {
        // Any state other than Att is ignored, so a caller that sets another state gets no
        // callback.
        if (!TimeSchedule.Me.GetIsTimeOut())
        {
            if (ActionState == FightState.Att)
            {
                AttAnimation();
            }
        }
    }
}
