/*
 * Asset listing ObjectDatas entries alongside five integer type constants; GetObjectDataById walks
 * the list and returns the first entry whose id matches, or null when none does.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "ScriptObject/AllTypeObject")]
public class AllTypeObject : ScriptableObject
{
    public const int COIN_TYPE = 1;
    public const int EXCHANGE_RATE_TYPE = 2;
    public const int CASH_TYPE = 3;
    public const int TRAIL_TYPE = 4;
    public const int SKIN_TYPE = 5;

    public List<ObjectDatas> objectDataList;

    public ObjectDatas GetObjectDataById(int id)
    {
        foreach (var item in objectDataList)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return null;
    }
}
