/*
 * Stores objects under unique int keys and groups those keys into priority buckets: a
 * SortedDictionary maps each priority to a list of keys in insertion order. Both collections are
 * created on the first Add, and until then most queries return null, false or zero. The first
 * bucket in ascending order, the smallest priority number, counts as the high end, and the last
 * bucket counts as the low end. Removing a key updates both collections and drops its bucket once
 * the bucket is empty.
 */
using System;
using System.Collections.Generic;

public class PriorityQueue
{
    /// <summary>
    /// Maps each priority to its keys, sorted ascending; since Add refuses duplicate keys and
    /// UpdatePriority removes before re-adding, each key sits in one bucket.
    /// </summary>
    private SortedDictionary<int, List<int>> mPriorityKeyCollection;
    /// <summary>
    /// Maps each key to its stored item; its key set decides uniqueness and Count.
    /// </summary>
    private Dictionary<int, object> mKeyDataCollection;
    /// <summary>
    /// Used when Add gets priority -1; the parameterless constructor leaves it at 0.
    /// </summary>
    private int mDefaultPriority;
    public PriorityQueue(int DefaultPriority)
    {
        mDefaultPriority = DefaultPriority;
    }
    public PriorityQueue()
    {

    }

    /// <summary>
    /// Looks the key up directly, so a key that is not stored throws from the dictionary.
    /// </summary>
    public object this[int Key]
    {
        get
        {
            return mKeyDataCollection[Key];
        }
    }
    /// <summary>
    /// Returns false for a duplicate key without touching either collection; otherwise stores the
    /// item and appends the key to its bucket. Example: with default priority 5, Add(7, x) files
    /// key 7 under 5.
    /// </summary>
    public bool Add(int key, object item, int priority = -1)
    {
        if (mKeyDataCollection == null)
        {
            mKeyDataCollection = new Dictionary<int, object>();
        }
        //if priority not specified,use default or else remove or pop will return nulls;
        if (priority == -1)
        {
            priority = mDefaultPriority;
        }
        if (!mKeyDataCollection.ContainsKey(key))
        {
            mKeyDataCollection.Add(key, item);
        }
        else
        {
            return false;
        }
        AddPriorityCollection(priority, key);

        return true;
    }

    private void AddPriorityCollection(int priority, int key)
    {
        if (mPriorityKeyCollection == null)
        {
            mPriorityKeyCollection = new SortedDictionary<int, List<int>>();
        }
        // A bucket that is present but null is replaced before the key is added; new buckets are
        // created already holding the key.
        if (mPriorityKeyCollection.ContainsKey(priority))
        {
            if (mPriorityKeyCollection[priority] == null)
            {
                mPriorityKeyCollection[priority] = new List<int>();
            }
            mPriorityKeyCollection[priority].Add(key);
        }
        else
        {
            mPriorityKeyCollection.Add(priority, new List<int>() { key });
        }
    }


    /// <summary>
    /// Returns null when no bucket holds a key.
    /// </summary>
    public object GetHighPriorityItem()
    {
        if (mKeyDataCollection == null || mPriorityKeyCollection == null)
        {
            return null;
        }
        int? hKey = null;
     
        // The first key of the first non-empty bucket in sorted order, as GetHighPriorityItems.
        foreach (KeyValuePair<int, List<int>> item in mPriorityKeyCollection)
        {
            if (item.Value.Count > 0)
            {
                foreach (int key in item.Value)
                {
                    hKey = key;
                    break;
                }
                break;
            }
        }
       
        if (hKey != null)
        {
            return mKeyDataCollection[hKey.Value];
        }
        return null;
    }

    /// <summary>
    /// Returns every item of the smallest priority that still has keys, in insertion order.
    /// </summary>
    public object[] GetHighPriorityItems()
    {
        if (mKeyDataCollection == null || mPriorityKeyCollection == null)
        {
            return null;
        }
        // Falls back to priority 0 when every bucket is empty; GetAllItemsOf then gives no items
        // if there is no bucket 0.
        int topPriority = 0;
        foreach (KeyValuePair<int, List<int>> item in mPriorityKeyCollection)
        {
            if (item.Value.Count > 0)
            {
                topPriority = item.Key;
                break;
            }
        }
        return GetAllItemsOf(topPriority);
    }

    /// <summary>
    /// Scans every bucket and keeps the last key of each non-empty one, so the result is the newest
    /// key of the largest priority; for example, buckets {1:[4], 3:[8,9]} give the item of key 9.
    /// </summary>
    public object GetLowPriorityItem()
    {
        if (mKeyDataCollection == null || mPriorityKeyCollection == null)
        {
            return null;
        }
        int? key = null;

      
        foreach (KeyValuePair<int, List<int>> item in mPriorityKeyCollection)
        {
            if (item.Value.Count > 0)
            {
                for (int i = item.Value.Count - 1; i >= 0; i--)
                {
                    key = item.Value[i];
                    break;
                }
            }
        }
    
        if (key != null)
        {
            return mKeyDataCollection[key.Value];
        }
        return null;
    }

    /// <summary>
    /// Overwrites the priority with each non-empty bucket in turn and ends at the largest; with
    /// every bucket empty it falls back to 0, as GetHighPriorityItems does.
    /// </summary>
    public object[] GetLowPriorityItems()
    {
        if (mKeyDataCollection == null || mPriorityKeyCollection == null)
        {
            return null;
        }
        int lstPriority = 0;
       
        foreach (KeyValuePair<int, List<int>> item in mPriorityKeyCollection)
        {
            if (item.Value.Count > 0)
            {
                lstPriority = item.Key;
            }
        }
        return GetAllItemsOf(lstPriority);
    }

    /// <summary>
    /// Builds a new array on each call, with items in the bucket's insertion order.
    /// </summary>
    public object[] GetAllItemsOf(int Priority)
    {
        if (mKeyDataCollection == null || mPriorityKeyCollection == null)
        {
            return null;
        }
        // A priority with no bucket has no items.
        if (!mPriorityKeyCollection.ContainsKey(Priority))
        {
            return new object[0];
        }
        object[] allItems = new object[mPriorityKeyCollection[Priority].Count];
        for (int i = 0; i < mPriorityKeyCollection[Priority].Count; i++)
        {
            allItems[i] = mKeyDataCollection[mPriorityKeyCollection[Priority][i]];
        }
        return allItems;
    }
    /// <summary>
    /// Returns false for an unknown key; otherwise removes the item first, then the key from its
    /// bucket.
    /// </summary>
    public bool Remove(int key)
    {
        if (mKeyDataCollection == null || mPriorityKeyCollection == null)
        {
            return false;
        }
        if (mKeyDataCollection.ContainsKey(key))
        {
            mKeyDataCollection.Remove(key);
            return RemovePriority(key);
        }
        return false;
    }

    /// <summary>
    /// Searches the buckets in ascending order for the key; a bucket left empty is removed, so the
    /// high and low lookups skip it.
    /// </summary>
    private bool RemovePriority(int key)
    {
        int lKeyOfPriority = 0;
        bool found = false;
        foreach (KeyValuePair<int, List<int>> item in mPriorityKeyCollection)
        {
            if (item.Value.Contains(key))
            {
                lKeyOfPriority = item.Key;
                found = true;
                break;
            }
        }
        if (found)
        {
            List<int> lst = mPriorityKeyCollection[lKeyOfPriority];
            lst.Remove(key);
            if (lst != null && lst.Count > 0)
            {
                mPriorityKeyCollection[lKeyOfPriority] = lst;
            }
            else
            {
                mPriorityKeyCollection.Remove(lKeyOfPriority);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Drops every item whose key is in the bucket, then the bucket itself; returns false if no
    /// such bucket exists.
    /// </summary>
    public bool RemoveAllItemsOf(int Priority)
    {
        if (mKeyDataCollection == null || mPriorityKeyCollection == null)
        {
            return false;
        }
        if (mPriorityKeyCollection.ContainsKey(Priority))
        {
            foreach (int res in mPriorityKeyCollection[Priority])
            {
                mKeyDataCollection.Remove(res);
            }
            mPriorityKeyCollection.Remove(Priority);
            return true;
        }
        return false;
    }
    public int Count
    {
        get
        {
            if (mKeyDataCollection == null)
            {
                return 0;
            }
            return mKeyDataCollection.Count;
        }
    }
    /// <summary>
    /// Gives false both before the first Add and after every item has been removed.
    /// </summary>
    public bool ContainsKey(int key)
    {
        if (mKeyDataCollection == null || mKeyDataCollection.Count == 0)
        {
            return false;
        }
        return mKeyDataCollection.ContainsKey(key);
    }

    /// <summary>
    /// Changes only the bucket; the stored item is untouched, and it fails when the key cannot be
    /// found in any bucket.
    /// </summary>
    public bool UpdatePriority(int newPriority, int key)
    {
        if (RemovePriority(key))
        {
            AddPriorityCollection(newPriority, key);
            return true;
        }
        return false;
    }
}
