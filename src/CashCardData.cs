/*
 * Serializable cash card entry; CashCardObject sorts these ascending by sortIndex and looks them
 * up by id.
 */
using UnityEngine;
using System;
[Serializable]
public class CashCardData  {

    public int id;
    public string _name;
    public string typeName;
    public int cardType;//类型1google，2amzazon,3Steam, 4Paypal
    public int moneyValue;
    public int price;
    public string atlasName;
    public string spriteName;
    public int sortIndex;
}
