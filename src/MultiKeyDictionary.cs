/*
 * Extends Dictionary so each first key maps to an inner dictionary, which gives two-key lookups
 * like a sparse two-dimensional table. Reading through the indexer adds an empty inner dictionary
 * for an unseen key. The two-key ContainsKey only checks and never adds.
 */
using System.Collections.Generic;

/// <summary>
/// 重写字典
/// 可以有两个键 可以实现二维数组的功能  灵活操作
/// </summary>
public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public MultiKeyDictionary() : base()
    {
    }

    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!(ContainsKey(key))) Add(key, new Dictionary<T2, T3>());
            Dictionary<T2, T3> retval;
            TryGetValue(key, out retval);
            return retval;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> dic;
        TryGetValue(key1, out dic);
        if (dic == null) return false;
        else return dic.ContainsKey(key2);
    }
}
