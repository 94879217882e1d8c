/*
 * Asset holding language rows; GetCurLanguageList returns the stored list itself, neither copied,
 * sorted nor filtered.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "ScriptObject/LanguageObject")]
public class LanguageObject : ScriptableObject
{
    public List<LanguageData> languageDataList;

    public List<LanguageData> GetCurLanguageList()
    {
        return languageDataList;
    }
}
