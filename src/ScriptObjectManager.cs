/*
 * Lazily created singleton that loads assets from Resources under "ScriptObjects/" and caches each
 * result by name, so repeat requests skip the load.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptObjectManager
{
    public static ScriptObjectManager _instance;
    private Dictionary<string, Object> scriptObjectDic = new Dictionary<string, Object>();
    public static ScriptObjectManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ScriptObjectManager();
            }
            return _instance;
        }
    }

    public Object GetScriptObjectByName(string _name)
    {
        if (scriptObjectDic.ContainsKey(_name))
        {
            return scriptObjectDic[_name];
        }
        else
        {
            // Object here is UnityEngine.Object; a name that fails to load is cached as null and
            // keeps returning null.
            Object obj = Resources.Load("ScriptObjects/" + _name);
            scriptObjectDic.Add(_name, obj);
            return obj;
        }
    }
}
