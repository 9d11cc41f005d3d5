/*
 * Keeps a map object's image in step with its used state, using the object's entry for the hero's
 * current map in the player's map widget data. Each frame, a used object shows its respond sprite
 * or is hidden, and it becomes unused again once its renew time has passed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MapWidgetShow : MonoBehaviour
{

    int WightID;//每个物件的ID
    
    Dictionary<string, Dictionary<string, MapWidgetNature>> MapWidgetDic = new Dictionary<string, Dictionary<string, MapWidgetNature>>();//每个地图关键的物件信息
    MapWidgetNature WightInfo;//每个物件的信息
    HeroInfo hero;
    WorldBaseInfo worldInfo;

    Image WightImage;
    CSV.part_respond_event_def part_respond_event_def;
    // Use this for initialization
    void Start()
    {
        WightImage = transform.Find("Image").GetComponent<Image>();
        // The GameObject's name must be the numeric widget ID. It is also the key into the current
        // map's widget dictionary, and the lookup throws if the key is absent.
        WightID = int.Parse(transform.name);
        MapWidgetDic = PlayerData.Me.GetMapWidgetDic();
        worldInfo = PlayerData.Me.GetWorldInfo();
        hero = PlayerData.Me.GetHero();
        WightInfo = MapWidgetDic[hero.MoveState.MapID + ""][WightID + ""];

        part_respond_event_def = CSV.part_respond_event_def.Get(WightID);//获取物件响应表
    }

    // Update is called once per frame
    void Update()
    {
        if (WightInfo.IsUse == true)//如果已经被使用
        {
            // A respond_disp above 0 names the used sprite, -1 hides the image, and 0 leaves the
            // image as it is.
            if (part_respond_event_def.respond_disp > 0)
            {
                WightImage.sprite = LoadSprite.GetPartRespond(part_respond_event_def.respond_disp + "");
                WightImage.SetNativeSize();
            }
            else if (part_respond_event_def.respond_disp == -1)
            {
                WightImage.gameObject.SetActive(false);
            }



            if (part_respond_event_def.renew_time > 0)//大于零时才能刷新
            {
                // renew_time is in hours and is compared against the world time elapsed since
                // UseTime, in seconds. For example, 2 hours is 7200 s, so a use at 1000 with world
                // time 8300 gives −100 and the object resets.
                long Time = part_respond_event_def.renew_time * 3600 - (worldInfo.TheWorldTimeLong - long.Parse(WightInfo.UseTime));
                if (Time <= 0)
                {
                    WightInfo.IsUse = false;
                    WightImage.gameObject.SetActive(true);
                    WightImage.sprite = LoadSprite.GetPartRespond(part_respond_event_def.resource_id + "");
                    WightImage.SetNativeSize();
                }
            }
        }
        else
        {
            // Unused objects are always kept visible.
            WightImage.gameObject.SetActive(true);
        }
    }
}
