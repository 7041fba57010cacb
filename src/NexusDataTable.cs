/*
 * ScriptableObject tables of data rows. The base class carries a read-only variant string and the
 * generic subclass holds an array of rows. The indexed table builds a lookup from each row's index
 * when the asset is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class NexusDataTable : ScriptableObject
{
    [ReadOnly]
    public string variant;
}

public class NexusDataTable<DataType> : NexusDataTable where DataType : NexusData
{
    public DataType[] array;
}

public class NexusIndexedData<IndexType> : NexusData
{
    public IndexType index;
}

public class NexusIndexedDataTable<IndexType, DataType> : NexusDataTable<DataType> where DataType : NexusIndexedData<IndexType>
{
    Dictionary<IndexType, DataType> dictionary = new Dictionary<IndexType, DataType>();

    /// <summary>
    /// Returns default, which is null for reference rows, when the index is absent.
    /// </summary>
    public DataType GetDataByIndex(IndexType index)
    {
        DataType data;
        dictionary.TryGetValue(index, out data);
        return data;
    }

    /// <summary>
    /// Rebuilds the lookup from the array, keeping the first row when indices repeat. A null array
    /// leaves the existing lookup unchanged.
    /// </summary>
    public virtual void OnEnable()
    {
        if (array == null)
            return;

        dictionary.Clear();
        for (int i = 0; i < array.Length; ++i)
        {
            var data = array[i];
            if (dictionary.ContainsKey(data.index))
            {
                continue;
            }

            dictionary.Add(data.index, data);
        }
    }
}
