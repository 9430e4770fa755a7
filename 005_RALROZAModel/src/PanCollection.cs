/*
 * Interns strings as 1-based integer ids: a dictionary maps each string to its id and a list holds
 * the strings in id order, so lookups work in both directions. Only the list is serialized, copied
 * into compressed just before writing; after reading, UnPack rebuilds both structures from it,
 * giving the string at position i the id i+1. Load sends a plain sequence down the same path.
 */
using ProtoBuf;
using RALROZA.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALROZA.Model;

[ProtoContract]
public class PanCollection : IPanCollection, IModel
{
    [ProtoMember(1)]
    private string[] compressed;
    /// <summary>
    /// Both collections must stay in step: the string at list index k has id k+1 in the dictionary.
    /// </summary>
    private Dictionary<string, int> stringLookup;
    private List<string> indexedValue;

    [ProtoBeforeSerialization]
    private void Pack()
    {
        compressed = indexedValue.ToArray();
    }
    [ProtoAfterDeserialization]
    private void UnPack()
    {
        if (compressed == null) return;
        // Appends to whatever is already present, and Dictionary.Add throws on a repeated string,
        // so the input must hold each value once under the dictionary's comparer.
        for (int i = 0; i < compressed.Count(); i++)
        {
            stringLookup.Add(compressed[i], i+1);
            indexedValue.Add(compressed[i]);
        }
    }

    public PanCollection()
    {
        stringLookup = new Dictionary<string, int>();
        indexedValue = new List<string>();
    }

    public PanCollection(IEqualityComparer<string> comparer)
    {
        stringLookup = new Dictionary<string, int>(comparer);
        indexedValue = new List<string>();
    }

    public void Load(IEnumerable<string> initialCollection)
    {
        compressed = initialCollection.ToArray();
        UnPack();
    }

    public int Max()
    {
        return stringLookup.Count;
    }

    public bool Contains(string value)
    {
        return indexedValue.Contains(value);
    }

    public int IndexOfOrAdd(string value)
    {
        if (stringLookup.TryGetValue(value, out int indexValue)) return indexValue;
        return InsertNewItem(value);
    }

    private int InsertNewItem(string value)
    {
        // The new id is the count before adding plus one; for example, a third distinct string
        // gets 3, which is also the count returned afterwards.
        stringLookup.Add(value, stringLookup.Count + 1);
        indexedValue.Add(value);
        return stringLookup.Count;
    }

    public bool IndexOfOrWasAdded(string value, out int indexValue)
    {
        if (stringLookup.TryGetValue(value, out indexValue)) return false; //not new
        indexValue = InsertNewItem(value);
        return true; //new
    }

    public string Get(int id)
    {
        // Id 0, negative ids and ids past the count return null instead of throwing.
        if (id <= 0 || id > Max()) return null;
        return indexedValue[id - 1];
    }

    public string[] ToArray()
    {
        return indexedValue.ToArray();
    }

    public Dictionary<string, int> ToDictionary()
    {
        // Hands out the internal dictionary itself, not a copy.
        return stringLookup;
    }

    public void AppendToStringBuilder(System.Text.StringBuilder sb)
    {
        throw new NotImplementedException();
    }
}
