/*
 * Swaps the attached Image between the Build_1 and Build_2 sprites every half second of game time,
 * giving a two-frame building animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildAnimation : MonoBehaviour {

    Image BuildImage;

    float ST;
    float num = 0;

	// Use this for initialization
	void Start () {
        BuildImage = transform.GetComponent<Image>();
    }

    void UpdateBuildImage()
    {
        if (Time.time - ST > 0.5f)
        {
            // num starts at 0, so the first swap sets it to 1; after that it alternates 2, 1, 2.
            if (num == 1)
            {
                num += 1;
            }
            else
            {
                num = 1;
            }

            ST = Time.time;

            BuildImage.sprite = LoadSprite.GetCommen("Build_" + num);
        }
    }
	
	// Update is called once per frame
	void Update () {
        UpdateBuildImage();
    }
}
