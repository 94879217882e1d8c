/*
 * Serializable entry tying an id to an item type and item id.
 */
using UnityEngine;
using System;

[Serializable]
public class ObjectDatas
{
    public int id;
    public int itemType;
    public int itemId;
}
