/*
 * Serializable row mapping one lookup key to its text in each of eight languages.
 */
using UnityEngine;
using System;

[Serializable]
public class LanguageData
{
    public string key;
    public string English;
    public string TraiditionCn;
    public string Japan;
    public string Korea;
    public string Thai;
    public string Vietnamese;
    public string French;
    public string Portuguese;
}
