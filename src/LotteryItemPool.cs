/*
 * Keeps reusable row GameObjects in a separate queue per item type. InitItemPool must run first:
 * it creates one empty list for every enum value. The other methods index the dictionary directly,
 * which throws for a missing type. Objects leave in the order they were added.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LotteryProto;
using UnityEngine.UI;

public class LotteryItemPool : MonoBehaviour {

    public enum itemType
    {
        //d4d3d2
        D4_D3_D2 = 1,
        //colokjitu2
        COLOK_JITU2 = 2,
        //Colokbebas
        COLOK_BEBAS = 3,
        //Colokbebas2d
        COLOK_BEBAS_2D = 4,
        //colooknaga
        COLOK_NAGA = 5,
        //Shio
        SHIO = 6,
        //Tengahtepi
        TENGAH_TEPI = 7,
        DASAR = 8,
        //D5050
        D5050 = 9,
        SILANG_HOMO = 10,
        // Kembangkempis
        KEMBANG_KEMPIS = 11,
        KOMBINASI = 12,
        Money = 13,
        Title = 14
    }

    private List<GameObject> itemObj;

    public Dictionary<itemType, List<GameObject>> allPool = new Dictionary<itemType, List<GameObject>>();

    void Start () {
		
	}
	
	void Update () {
	}

    public void InitItemPool()
    {
        this.allPool.Clear();
        // Clearing first lets this run again without Add throwing on a duplicate key.
        foreach (itemType type in Enum.GetValues(typeof(itemType)))
        {
            this.itemObj = new List<GameObject>();
            this.allPool.Add(type, this.itemObj);
        }
    }

    public void AddItemPool(GameObject obj, itemType ty)
    {
        this.allPool[ty].Add(obj);
    }

    public void RemoveItem()
    {

    }

    public GameObject GetOutItemPool(itemType ty)
    {
        GameObject obj = null;
        // An empty pool returns null rather than throwing.
        if (allPool[ty].Count > 0)
        {
            obj = allPool[ty][0];
            allPool[ty].RemoveAt(0);
        }
        return obj;
    }

    public void ClearItemPool()
    {
        // Drops references only: the pooled objects are not destroyed and the type keys remain.
        foreach (List<GameObject> pool in allPool.Values)
        {
            pool.Clear();
        }
    }
}
