using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Map from a key to its values, in the order the keys were added. By default a key holds one value
/// and Add replaces it; made with multi = true, a key holds many values and Add appends.
/// </summary>
public class MultiDictionary<K, V> : IEnumerable
{
    private readonly bool _multi;
    private readonly Dictionary<K, List<V>> _dic = new Dictionary<K, List<V>>();
    private readonly List<K> _keys = new List<K>();

    public MultiDictionary()
    {
    }

    public MultiDictionary(bool multi)
    {
        _multi = multi;
    }

    public void Add(K key, V value)
    {
        List<V> list;
        if (!_dic.TryGetValue(key, out list))
        {
            list = new List<V>();
            _dic.Add(key, list);
            _keys.Add(key);
        }
        else if (!_multi)
        {
            list.Clear();
        }
        list.Add(value);
    }

    /// <summary>
    /// The first value under the key, or default(V) when the key is absent or null.
    /// </summary>
    public V FindOne(K key)
    {
        List<V> list = Find(key);
        return list == null || list.Count == 0 ? default(V) : list[0];
    }

    /// <summary>
    /// The live list of values under the key, or null.
    /// </summary>
    public List<V> Find(K key)
    {
        List<V> list;
        if (key == null || !_dic.TryGetValue(key, out list))
        {
            return null;
        }
        return list;
    }

    public bool ContainsKey(K key)
    {
        return key != null && _dic.ContainsKey(key);
    }

    public void Remove(K key)
    {
        if (key != null && _dic.Remove(key))
        {
            _keys.Remove(key);
        }
    }

    public void RemoveList(K key)
    {
        Remove(key);
    }

    public void Clear()
    {
        _dic.Clear();
        _keys.Clear();
    }

    /// <summary>
    /// The number of keys.
    /// </summary>
    public int Count
    {
        get { return _keys.Count; }
    }

    public int getCount(K key)
    {
        List<V> list = Find(key);
        return list == null ? 0 : list.Count;
    }

    /// <summary>
    /// A copy of the keys in insertion order, so callers may remove entries while using it.
    /// </summary>
    public List<K> KeyList
    {
        get { return new List<K>(_keys); }
    }

    public List<V> ValueOneList
    {
        get
        {
            List<V> all = new List<V>();
            foreach (K key in _keys)
            {
                all.AddRange(_dic[key]);
            }
            return all;
        }
    }

    public List<List<V>> ValueList
    {
        get
        {
            List<List<V>> all = new List<List<V>>();
            foreach (K key in _keys)
            {
                all.Add(_dic[key]);
            }
            return all;
        }
    }

    public IEnumerator GetEnumerator()
    {
        foreach (K key in _keys)
        {
            foreach (V value in _dic[key])
            {
                yield return new KeyValuePair<K, V>(key, value);
            }
        }
    }
}
