/*
 * Computes artifact attribute bonuses: each helper returns Para3 either unconditionally or only
 * when the attribute ID, and for Effect_2 also the equipment ID, matches, otherwise zero.
 */
using UnityEngine;


////法宝
public class ArtifactEffectModule : MonoBehaviour
{
    private static int Effect_1(int Para2, int Para3, int AttribID)
    {
        if (AttribID == Para2)
        {
            return Para3;
        }
        return 0;
    }

    private static int Effect_2(int Para1, int Para2, int Para3, int EquipID, int AttribID)
    {
        if (AttribID == Para2 && EquipID == Para1)
        {
            return Para3;
        }
        return 0;
    }

    private static int Effect_3(int Para3)
    {
        return Para3;
    }
}
