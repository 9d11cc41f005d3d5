/*
 * Loops a rain or snow animation on the child "Image", chosen each frame from the current world's
 * WeatherID while TimeSchedule has not timed out. Rain and snow each step through integer-named
 * sprites from LoadSprite every CDTime seconds and wrap to frame 1 after frame 12. Any other
 * weather hides the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeatherEffectPanel : MonoBehaviour {

    private WorldBaseInfo worldInfo;//地图信息

    private Image EffectImage;//动画图片

    private float ST;//播放开始时间

    //配置
    private int MaxRainNum = 12;//雨滴最大数量
    private int MaxSnowNum = 12;//雪滴最大数量
    [SerializeField]
    private float CDTime = 0.1f;//切换图片时间


    // Use this for initialization
    void Start ()
    {
        EffectImage = transform.Find("Image").GetComponent<Image>();//挂在的对象
    }

    //播放雨效果
    private void Rain()
    {
        // The first call shows the hidden image at frame 1. Later calls advance only after CDTime
        // has passed and read the current frame from the sprite name. A switch between rain and
        // snow therefore continues from the same frame number.
        if (EffectImage.gameObject.activeSelf)
        {
            if (Time.time - ST > CDTime)
            {
                if (int.Parse(EffectImage.sprite.name) < MaxRainNum)
                {
                    EffectImage.sprite = LoadSprite.GetRain(int.Parse(EffectImage.sprite.name) + 1);
                }
                else
                {
                    EffectImage.sprite = LoadSprite.GetRain(1);
                }
                ST = Time.time;
            }
        }
        else
        {
            EffectImage.gameObject.SetActive(true);
            EffectImage.sprite = LoadSprite.GetRain(1);

            ST = Time.time;
            CDTime = 0.1f;
        }
    }

    private void Snow()
    {
        if (EffectImage.gameObject.activeSelf)
        {
            if (Time.time - ST > CDTime)
            {
                if (int.Parse(EffectImage.sprite.name) < MaxSnowNum)
                {
                    EffectImage.sprite = LoadSprite.GetSnow(int.Parse(EffectImage.sprite.name) + 1);
                }
                else
                {
                    EffectImage.sprite = LoadSprite.GetSnow(1);
                }
                ST = Time.time;
            }
        }
        else
        {
            EffectImage.gameObject.SetActive(true);
            EffectImage.sprite = LoadSprite.GetSnow(1);

            ST = Time.time;
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (TimeSchedule.Me.GetIsTimeOut() == false)
        {


            // World info is fetched again while it is missing or its WeatherID is still 0.
            if (worldInfo == null || worldInfo.WeatherID == 0)
            {
                worldInfo = PlayerData.Me.GetWorldInfo();
            }

            if (worldInfo != null)
            {
                if (worldInfo.WeatherID == 56 || worldInfo.WeatherID == 60)//下雨
                {
                    Rain();
                }
                else if (worldInfo.WeatherID == 59)//下雪
                {
                    Snow();
                }
                else//无天气特效
                {
                    EffectImage.gameObject.SetActive(false);
                }
            }
        }
    }
}
