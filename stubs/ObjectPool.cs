// Stand-in for the object pool that the scripts use (Spawn and Recycle on a GameObject):
// Spawn reuses an inactive instance of the prefab or instantiates one; Recycle puts a pooled
// instance back and destroys an object that no pool made.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(this GameObject prefab) => prefab.Spawn(prefab.transform.position, prefab.transform.rotation);

    public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject obj = null;
        foreach (var pooled in prefabOf)
            if (pooled.Value == prefab && pooled.Key && !pooled.Key.activeSelf) obj = pooled.Key;
        if (obj == null)
        {
            obj = Object.Instantiate(prefab, position, rotation);
            prefabOf[obj] = prefab;
        }
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        return obj;
    }

    public static void Recycle(this GameObject obj)
    {
        if (prefabOf.ContainsKey(obj)) obj.SetActive(false);
        else Object.Destroy(obj);
    }
}
