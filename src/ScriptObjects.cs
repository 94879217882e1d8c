/*
 * Declares RankList, a serializable name and score pair ordered by RankListObject.
 */
using System;
using UnityEngine;

public class ScriptObjects
{
}

[Serializable]
public class RankList
{
	public string _name;

	public int score;
}
