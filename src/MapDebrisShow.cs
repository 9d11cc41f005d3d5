using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MapDebrisShow : MonoBehaviour
{

    List<int> DebrisList;
    int DebrisID;
    // Use this for initialization
    void Start()
    {
        // Checks every frame and removes the fragment marker once its ID, taken from the object
        // name, is in the collected volume list.
        DebrisList = PlayerData.Me.GetVolumeIDList();
        DebrisID = int.Parse(transform.name);
    }

    // Update is called once per frame
    void Update()
    {
        if (DebrisList != null && DebrisList.Contains(DebrisID))//存在
        {
            Destroy(gameObject);
        }
    }


}
