/*
 * Keeps a reusable list of platform copies, filled with platformAmount inactive instances at
 * Start. Requests return the first inactive copy, or a new one when all are in use.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooling : MonoBehaviour
{
    public GameObject platform;
    public int platformAmount;
    private List<GameObject> pooledObjects;

    private void Start() {
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < platformAmount; i++) {
            GameObject temp = Instantiate(platform);
            temp.SetActive(false);
            pooledObjects.Add(temp);
        }
    }

    /// <summary>
    /// The returned object is still inactive, so the caller must activate it, or later calls return
    /// the same copy.
    /// </summary>
    public GameObject GetPooledObject() {
        for (int i = 0; i < pooledObjects.Count; i++) {
            if (!pooledObjects[i].activeInHierarchy) {
                return pooledObjects[i];
            }
        }

        // Every copy is active, so the pool grows by one and keeps the new instance.
        GameObject temp = Instantiate(platform);
        temp.SetActive(false);
        pooledObjects.Add(temp);
        return temp;
    }

}
