/*
 * Makes an image and its child image flash by raising their shared alpha to 1 and lowering it to
 * 0, with the same colour applied to both. Each full fade-out counts as one flash, and the object
 * destroys itself after FlickerTimes flashes.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningPanel : MonoBehaviour
{
    int FlickerTimes = 3;

    int num;

    float FlickerSpeed = 1.5f;

    Image BigImage;
    Image SmallImage;


    /// <summary>
    /// False while fading in and true while fading out.
    /// </summary>
    bool IsFlicker;

    void Start()
    {
        BigImage = GetComponent<Image>();
        SmallImage = transform.Find("Image").GetComponent<Image>();
    }

    void Flicker()
    {
        if (IsFlicker == false)
        {
            // Alpha changes by 1.5 per second, so each fade takes about 0.67 seconds and three
            // flashes take about four seconds.
            BigImage.color = new Color(BigImage.color.r, BigImage.color.g, BigImage.color.b, BigImage.color.a + FlickerSpeed * Time.deltaTime);
            SmallImage.color = BigImage.color;

            if (BigImage.color.a >= 1)
                IsFlicker = true;
        }
        else
        {
            BigImage.color = new Color(BigImage.color.r, BigImage.color.g, BigImage.color.b, BigImage.color.a - FlickerSpeed * Time.deltaTime);
            SmallImage.color = BigImage.color;

            if (BigImage.color.a <= 0)
            {
                num++;
                IsFlicker = false;

                // If FlickerTimes is 0 or less, the object keeps flashing and is never destroyed.
                if (num >= FlickerTimes && FlickerTimes > 0)
                {
                    num = 0;
                    Destroy(gameObject);
                }
            }
        }


    }

    void Update()
    {
        Flicker();
    }
}
