using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    public GameObject pooledObject;
    public List<GameObject> pooledObjects = new List<GameObject>();

    //an inactive copy, activated; a new one when all are in use
    public GameObject GetPooledObject()
    {
        GameObject obj = pooledObjects.Find(o => !o.activeSelf);
        if (obj == null)
        {
            obj = Instantiate(pooledObject);
            pooledObjects.Add(obj);
        }
        // Activated here, so OnEnable has run before the caller gets it.
        obj.SetActive(true);
        return obj;
    }
}
