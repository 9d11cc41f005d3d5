/*
 * Plays a skill effect on a UI Image and then removes itself. Init picks a mode from the effect
 * id. A few ids play numbered frame sprites, one of them looping, and every other id shows one
 * sprite that fades in and out. Update runs FrameAnimation or Twinkle depending on ImageFrameNum,
 * and FightActiveEvent is raised at the end of each frame sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;
using CSV;

public class SkillAnimation : MonoBehaviour
{
    Image FrameImage;

    int SkillID;
    int UnitID;
    int ImageFrameNum;
    bool IsLoop;
    string ImageName = string.Empty;
    float ImageHight;
    float ImagePlayST = 1;
    float ImagePlaySpeed = 0.2f;
    int ImageFrameIndex = 1;
    int TwinkleTimes;
    float TwinkleSpeed = 5;

    public event FightActiveCallbackDelegate FightActiveEvent;

    void Awake()
    {
        FrameImage = transform.GetComponent<Image>();
    }

    public void Init(int FightUnitID,int SkillEffectID,Vector2 position)
    {
        ImageName = string.Empty+SkillEffectID;
        
        // Id 103 has five frames, ids 101, 110 and 111 have four, and only 111 loops. Other ids
        // keep ImageFrameNum at zero and use twinkle mode.
        if (SkillEffectID == 103)
        {
            ImageFrameNum = 5;
        }
        else if (SkillEffectID == 111)
        {
            ImageFrameNum = 4;
            IsLoop = true;
        }
        else if (SkillEffectID == 101)
        {
            ImageFrameNum = 4;
        }
        else if (SkillEffectID == 110)
        {
            ImageFrameNum = 4;
        }

        ImagePlayST = Time.time;
        ImageFrameIndex = 1;
        if (ImageFrameNum > 0)
        {
            // Frame sprites are named id_index, so effect 103 starts with sprite 103_1.
            FrameImage.sprite = LoadSprite.GetSkillAnimation(ImageName + "_" + ImageFrameIndex);
        }
        else
        {
            TwinkleTimes = 3;
            FrameImage.sprite = LoadSprite.GetSkillAnimation(ImageName);
        }
        FrameImage.SetNativeSize();
        FrameImage.transform.localPosition = position;
    }
    
    void FrameAnimation()
    {
        if (ImageFrameIndex < ImageFrameNum)
        {
            // A frame advances once more than ImagePlaySpeed (0.2 s) has passed since the last
            // change.
            if (Time.time - ImagePlayST > ImagePlaySpeed)
            {
                ImageFrameIndex++;
                FrameImage.sprite = LoadSprite.GetSkillAnimation(ImageName + "_" + ImageFrameIndex);
                ImagePlayST = Time.time;
            }
        }
        else
        {
            if (FightActiveEvent != null)
            {
                FightActiveEvent();
            }

            if (!IsLoop)
            {
                FrameImage.gameObject.SetActive(false);
                ImageFrameNum = 0;
                Destroy(gameObject);
            }
            else
            {
                // Index 0 means the next step loads frame 1 again, so the event fires once per
                // pass.
                ImageFrameIndex = 0;
            }
        }
    }
    
    void Twinkle()
    {
        if (TwinkleTimes > 0)
        {
            // Alpha moves by TwinkleSpeed per second and reverses at each end. Only reaching full
            // alpha uses up one of the three counts, and when they are gone the object is
            // destroyed.
            if (FrameImage.color.a >= 1)
            {
                TwinkleSpeed = -TwinkleSpeed;
                TwinkleTimes--;
            }
            else if (FrameImage.color.a <= 0)
            {
                TwinkleSpeed = -TwinkleSpeed;
            }
            FrameImage.color = new Color(1, 1, 1, FrameImage.color.a + TwinkleSpeed * Time.deltaTime);
        }
        else
        {
            FrameImage.gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (ImageFrameNum > 0)
        {
            FrameAnimation();
        }
        else
        {
            Twinkle();
        }
    }
}
