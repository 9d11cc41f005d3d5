/*
 * Plays a one-shot thunder flash. A UI Image steps through numbered thunder sprites from
 * LoadSprite, one frame every CDTime seconds, as long as TimeSchedule has not timed out. After the
 * last frame the panel closes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThunderPanel : MonoBehaviour {

    private Image EffectImage;//动画图片

    private float ST;//播放开始时间

    private int MaxRainNum = 15;
    [SerializeField]
    private float CDTime = 0.1f;//切换图片时间

    void Start () {
        EffectImage =transform.GetComponent<Image> ();
        float canvasHeight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        EffectImage.transform.localPosition = new Vector3(0, (canvasHeight - 768) / 2f);
    }

    //播放
    private void Thunder()
    {
        if (EffectImage.gameObject.activeSelf)
        {
            if (Time.time - ST > CDTime)
            {
                // The frame number is read back from the sprite's name, so every thunder sprite
                // name must parse as an integer. After frame 15 the panel closes instead of
                // advancing.
                if (int.Parse(EffectImage.sprite.name) < MaxRainNum)
                {
                    EffectImage.sprite = LoadSprite.GetThunder(int.Parse(EffectImage.sprite.name) + 1);
                }
                else
                {
                    LoadPanel.ClosePanel("ThunderPanel");
                }
                ST = Time.time;
            }
        }
        else
        {
            EffectImage.gameObject.SetActive(true);
            EffectImage.sprite = LoadSprite.GetThunder(1);

            ST = Time.time;
            CDTime = 0.1f;
        }
    }
    void Update () {
        if (TimeSchedule.Me.GetIsTimeOut() == false)
        {
            Thunder();
        }
    }
}
