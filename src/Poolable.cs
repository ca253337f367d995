/*
 * Object pool keyed by prefab. Start fills the pools over several frames, adding one instance per
 * pool per frame until each holds its start count. Spawn hands out an inactive instance or grows
 * the pool, and Despawn parks the object back under the pool, inactive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pooling : MonoBehaviour
{
    [SerializeField]
    private List<PoolData> poolDataList;

    void Start()
    {
        StartCoroutine(StartSpawnRoutine());
    }

    private IEnumerator StartSpawnRoutine()
    {
        int i = 0;
        int poolsFilled = 0;

        // Each pass counts the pools that have reached their start count, and the loop ends on the
        // pass where all have, so it runs max(startCount) + 1 frames; an empty list skips it.
        while (poolsFilled < poolDataList.Count)
        {
            poolsFilled = 0;
            foreach (PoolData data in poolDataList)
            {
                if (i < data.startCount)
                {
                    data.pool.Add(GameObject.Instantiate(data.prefab));
                    data.pool[data.pool.Count - 1].transform.SetParent(transform);
                    data.pool[data.pool.Count - 1].SetActive(false);
                }
                else
                {
                    poolsFilled++;
                }
            }

            ++i;
            yield return null;
        }
    }

    public GameObject Spawn(GameObject type)
    {
        GameObject returnObj = null;

        foreach (PoolData data in poolDataList)
        {
            if (data.prefab == type)
            {
                foreach (GameObject obj in data.pool)
                {
                    if (obj.activeSelf == false)
                    {
                        obj.SetActive(true);
                        // Unparented from the pool while in use; Despawn reparents it.
                        obj.transform.SetParent(null);
                        returnObj = obj;
                        break;
                    }
                }
                if (returnObj == null)
                {
                    // Every instance is in use, so the pool grows by one new instance, left
                    // without the pool as parent.
                    returnObj = Instantiate(type);
                    data.pool.Add(returnObj);
                }
                break;
            }
        }

        if (returnObj == null)
        {
            Debug.LogError(type.name + " IS NOT BEING POOLED!");
        }

        return returnObj;
    }

    public void Despawn(GameObject obj)
    {
        obj.transform.SetParent(transform);
        obj.SetActive(false);
    }
}

[System.Serializable]
public class PoolData
{
    public GameObject prefab;
    public int startCount;
    public List<GameObject> pool = new List<GameObject>();
}
