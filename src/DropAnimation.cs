/*
 * Animates a UI image through three phases driven by Update: it starts small at a given point,
 * flies to a second point while growing to full size, rests there for two seconds, then flies
 * toward a target while shrinking and is destroyed once it gets close. Init must be called before
 * the first Update, because SecondPosition and MoveDir are set only there. Each leg's speed is the
 * leg's distance divided by two, so each flight takes about two seconds. While the image is
 * outside a fixed rectangle around the parent's origin it is drawn almost fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropAnimation : MonoBehaviour
{
    private Vector3 MoveDir;

    private Vector3 StartPosition;

    private Vector3 SecondPosition;

    private float MoveSpeed = 200;

    private float SizeSpeed = 0.4f;

    private Vector3 MoveTarget = new Vector3(-431, -244);

    private LostLandInfo ThisLostLandInfo;

    //移动状态 //1-出场景  2-停顿  3-结束
    private int MoveState = 1;

    void Start()
    {

    }

    /// <summary>
    /// statrtPosition is applied as a world position, while positon and targetPos are compared with
    /// localPosition, so they belong to the parent's local space. For example, if the local start
    /// point is 400 units from positon, MoveSpeed becomes 200 per second.
    /// </summary>
    public void Init(Vector3 statrtPosition, Vector3 positon, Vector3 targetPos)
    {
        transform.position = statrtPosition;
        ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        MoveTarget = targetPos;
        transform.localScale = Vector3.one * 0.2f;
        SecondPosition = positon;
        MoveDir = (SecondPosition - transform.localPosition).normalized;
        MoveSpeed = GetSceneInfo.GetDistance(transform.localPosition, SecondPosition)/2f;
    }

    private float WaitST;
    //移动
    void Move()
    {
        if (MoveState == 1)
        {
            // Once the image is within 15 units of SecondPosition on both axes, it snaps exactly
            // onto that point. Without the snap, the exact equality test below would almost never
            // pass.
            if (Mathf.Abs(transform.localPosition.x - SecondPosition.x) < 15)
            {
                if (Mathf.Abs(transform.localPosition.y - SecondPosition.y) < 15)
                {
                    transform.localPosition = SecondPosition;
                }
                else
                {
                    transform.localPosition += MoveSpeed * MoveDir * Time.deltaTime;
                }
            }
            else
            {
                transform.localPosition += MoveSpeed * MoveDir * Time.deltaTime;
            }

            // The scale grows by 0.4 per second, so starting from 0.2 it reaches the cap of 1
            // after about two seconds.
            if (transform.localScale.x > 1)
            {
                transform.localScale = Vector3.one;
            }
            else
            {
                transform.localScale += Vector3.one * SizeSpeed  * Time.deltaTime;
            }



            if (transform.localScale.x >= 1 && transform.localPosition == SecondPosition)
            {
                MoveState = 2;
                WaitST = Time.time;
            }
        }
        else if (MoveState == 2)
        {
            // After the two-second rest, the direction and speed are recomputed from the current
            // position toward MoveTarget.
            if (Time.time - WaitST > 2)
            {
                MoveState = 3;
                MoveDir = (MoveTarget - transform.localPosition).normalized;
                MoveSpeed = GetSceneInfo.GetDistance(transform.localPosition, MoveTarget)/2f;
            }
        }
        else
        {
            // In phase 3 nothing bounds the scale; the phase ends only through the y check in
            // Update.
            transform.localPosition += MoveSpeed * MoveDir*Time.deltaTime;
            transform.localScale -= Vector3.one * SizeSpeed * Time.deltaTime;
        }

    }


    void Update()
    {

        if (MoveState == 3)
        {
            // The finish test uses only y, so it is met only when the image moves downward to
            // within 20 units above the target.
            if (transform.localPosition.y < MoveTarget.y + 20)
            {
                // Only when the target's x equals -331 does this call
                // LostLandExplorePanel.Me.InitFunction before the image is destroyed.
                if (MoveTarget.x == -331)
                {
                    LostLandExplorePanel.Me.InitFunction();
                }
                Destroy(gameObject);
            }
            else
            {
                Move();
            }
        }
        else
        {
            Move();
        }

        // Outside the rectangle where |x| is at most 475 and |y| is at most 271, alpha drops to
        // 5/255.
        if (Mathf.Abs(transform.localPosition.x) > 475 || Mathf.Abs(transform.localPosition.y) > 271)
        {
            transform.GetComponent<Image>().color = new Color(1, 1, 1, 5f/255);
        }
        else
        {
            transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
    }

}
