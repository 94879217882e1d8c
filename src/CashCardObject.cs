/*
 * Asset listing cash card entries with four card-type constants; GetCashCardDatas sorts the stored
 * list in place by ascending sortIndex and returns that same list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[CreateAssetMenu(menuName = "ScriptObject/CashCardObject")]
public class CashCardObject : ScriptableObject
{
    public const int GOOGLE_TYPE = 1;
    public const int AMAZON_TYPE = 2;
    public const int STEAM_TYPE = 3;
    public const int PAYPAL_TYPE = 4;
    public List<CashCardData> cashCardList;

    public List<CashCardData> GetCashCardDatas()
    {
        cashCardList.Sort((CashCardData x, CashCardData y) =>
        {
            return x.sortIndex - y.sortIndex;
        });
        return cashCardList;
    }

    /// <summary>
    /// Linear scan returning the first card with a matching id, or null if none matches.
    /// </summary>
    public CashCardData GetCashCardDataById(int id)
    {
        foreach (var item in cashCardList)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return null;
    }
}
