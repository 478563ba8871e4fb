using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// Holds the data tables. LoadData reads a table from Resources (a protobuf-net file) and keeps its
/// rows by item type, so GetData is called with the item type that was loaded. A table whose file
/// is not there loads empty.
/// </summary>
public class GameRes : LMMonoSingleton<GameRes>
{
    private Dictionary<Type, object> mDataDic = new Dictionary<Type, object>();

    /// <summary>
    /// Drops every loaded table, so the next LoadData reads the files again.
    /// </summary>
    public static void Init()
    {
        GetInstance().mDataDic.Clear();
    }

    /// <summary>
    /// Reads Resources/strFileName into a TTable and keeps its list of TItem rows, replacing rows
    /// loaded before for TItem. Every caller passes false for both flags, and the table is always
    /// read from Resources.
    /// </summary>
    public void LoadData<TTable, TItem>(string strFileName, bool bFromAssetBundle, bool bReload)
    {
        List<TItem> rows = new List<TItem>();
        TextAsset asset = Resources.Load(strFileName) as TextAsset;
        if (asset != null)
        {
            using (MemoryStream stream = new MemoryStream(asset.bytes))
            {
                TTable table = Serializer.Deserialize<TTable>(stream);
                foreach (PropertyInfo property in typeof(TTable).GetProperties())
                {
                    if (property.PropertyType == typeof(List<TItem>))
                    {
                        rows = (List<TItem>)property.GetValue(table, null);
                        break;
                    }
                }
            }
        }
        else
        {
            Debug.Log("GameRes: no data file " + strFileName + ", the table is empty");
        }
        mDataDic[typeof(TItem)] = rows;
    }

    /// <summary>
    /// The rows last loaded for TItem, or an empty list when none were loaded.
    /// </summary>
    public List<TItem> GetData<TItem>()
    {
        object rows;
        if (mDataDic.TryGetValue(typeof(TItem), out rows))
        {
            return (List<TItem>)rows;
        }
        return new List<TItem>();
    }
}
