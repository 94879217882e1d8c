/*
 * Loads sprite atlases from Resources/Atlases on first request, caches them by name, and returns
 * sprites from them through a lazily created singleton.
 */
using UnityEngine;
using UnityEngine.U2D;
using System.Collections.Generic;

public class AtlasManager

{
    public static AtlasManager _instance;
    private Dictionary<string, SpriteAtlas> atlasDic = new Dictionary<string, SpriteAtlas>();

    public static AtlasManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AtlasManager();
            }
            return _instance;
        }
    }
    public Sprite GetSpriteByName(string atlasName, string spriteName)
    {
        SpriteAtlas tempAtlas = null;//声明变量
        if (atlasDic.ContainsKey(atlasName))//判断atlasDic集合里有没有含有atlasName
        {
            tempAtlas = atlasDic[atlasName];//把里面对应的赋值给tempAtlas
        }
        else
        {
            // A failed load is not cached, so a missing atlas is retried on each call and the
            // method returns null.
            tempAtlas = Resources.Load<SpriteAtlas>("Atlases/" + atlasName);//如果atlasDic没有含有atlasName
            if (tempAtlas != null)
            {
                atlasDic.Add(atlasName, tempAtlas);//再把它添加到atlasDic集合里
            }
            else
            {

                return null;
            }
        }
        // Gives null when the atlas has no sprite with that name.
        return tempAtlas.GetSprite(spriteName);//通过SpriteAtlas替身进行精灵的获取
    }
}
