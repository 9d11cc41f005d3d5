/*
 * Destroys the children of a parent Transform, except those whose name equals a kept name or is in
 * a list of kept names.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeleteNoUsePanel : MonoBehaviour
{

    public DeleteNoUsePanel()
    {

    }

    void Start()
    {
    }

    //删除没有用的面板
    public static void DeleteChild(Transform parTrans, string NoDelName = "")
    {
        if (parTrans.childCount > 0)
        {
            for (int i = 0; i < parTrans.childCount; i++)
            {
                // Destroy is deferred to the end of the frame, so childCount and the indexes stay
                // stable during the loop; each doomed child is also renamed at once.
                if (NoDelName != parTrans.GetChild(i).name)
                {
                    parTrans.GetChild(i).name = "Delete";
                    Destroy(parTrans.GetChild(i).gameObject);
                }
            }
        }
    }

    public static void DeleteChild(Transform parTrans, List<string> NoDelName)
    {
        if (parTrans.childCount > 0)
        {
            for (int i = 0; i < parTrans.childCount; i++)
            {
                if (!NoDelName.Contains(parTrans.GetChild(i).name))
                {
                    parTrans.GetChild(i).name = "Delete";
                    Destroy(parTrans.GetChild(i).gameObject);
                }
            }
        }
    }
}
