/*
 * Serializable trail entry held by TrailDataObject, which orders entries by ascending sortIndex.
 */
using UnityEngine;
using System;
[Serializable]
public class TrailData
{
    public int id;
    public string _name;
    /// <summary>
    /// 获取的方式 视频 1 朋友圈 2
    /// </summary>
    public int getType;
    public int price;
    public string prefabPath;

    public string atlasName;
    public string spriteName;
    public int sortIndex;
}
