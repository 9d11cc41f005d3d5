/*
 * Mirrors an animated owl into a UI Image: each frame it copies the current sprite from the
 * SpriteRenderer on Canvas/OwlAnimation and resizes the Image to it. The Animator's ActiveSate
 * parameter moves from 0 to a random action after a configured cooldown, and back to 0 once that
 * action finishes, which restarts the cooldown.
 */
using UnityEngine;
using CSV;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;

public class OwlAnmation : MonoBehaviour
{
    private Transform AnimatorSprite;  // 动画器
    private Animator ThisAnimator;
    private Image OwlImage;
    private AnimatorStateInfo ThisAnimatorStateInfo;
    private float LastAnimationEndTime;  // 上一次播放动画完成时间
    private bool IsStartAnimation;  // 是否开始动画
    // Use this for initialization
    void Start ()
    {
        AnimatorSprite = GameObject.Find("Canvas/OwlAnimation").transform;
        ThisAnimator = AnimatorSprite.GetComponent<Animator>();
        OwlImage = transform.GetComponent<Image>();

        ThisAnimator.SetInteger("ActiveSate", 0);
        // The cooldown is first measured from the moment Start runs.
        LastAnimationEndTime = Time.time;
    }

    // 播放随机动画（按配置的冷却时间间隔）
    private void UpdateAnimation()
    {
        if (!IsStartAnimation)
        {
            advertisement_owl_def tempData = advertisement_owl_def.Get(1);
            if (Time.time - LastAnimationEndTime > tempData.action_cooldown)
            {
                // Random.Range with integers excludes the upper bound, so the state is 1, 2, 3 or
                // 4. Example: with action_cooldown 10, an action starts on the first frame more
                // than 10 seconds after the last one ended.
                ThisAnimator.SetInteger("ActiveSate", UnityEngine.Random.Range(1, 5));  // 修改状态播放动画
                IsStartAnimation = true;
            }
        }
    }

	// Update is called once per frame
	void Update ()
    {
        OwlImage.sprite = AnimatorSprite.GetComponent<SpriteRenderer>().sprite;
        OwlImage.SetNativeSize();
        if (IsStartAnimation)
        {
            // The reset happens once the playing state is not Stop and has completed one full pass
            // (normalizedTime of 1 or more).
            ThisAnimatorStateInfo = ThisAnimator.GetCurrentAnimatorStateInfo(0);
            // 当前动画状态不是停靠状态 并且 动画是否播放完成
            if (!ThisAnimatorStateInfo.IsName("Stop") && ThisAnimatorStateInfo.normalizedTime >= 1f)
            {
                ThisAnimator.SetInteger("ActiveSate", 0);  // 重置状态
                LastAnimationEndTime = Time.time;
                IsStartAnimation = false;
            }
        }
        else
        {
            UpdateAnimation();
        }
    }
}
