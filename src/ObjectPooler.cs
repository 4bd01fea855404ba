/*
 * Keeps reusable copies of one prefab. Start makes pooledAmount inactive copies, and
 * GetPooledObject hands out the first inactive one, growing the list when every copy is in use.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    public GameObject pooledObject;
    public int pooledAmount;
    List<GameObject> pooledObjects;


    // Start is called before the first frame update
    void Start()
    {
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject Obj = Instantiate(pooledObject);
            Obj.SetActive(false);
            pooledObjects.Add(Obj);
        }
    }

     public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                // The object comes back still inactive, and the caller must activate it, or the
                // next call returns the same object.
                return pooledObjects[i];
            }
        }
        
        GameObject Obj = Instantiate(pooledObject);
        Obj.SetActive(false);
        pooledObjects.Add(Obj);
        return Obj;
    }
}
