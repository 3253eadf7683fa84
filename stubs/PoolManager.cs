// Stand-in for the PathologicalGames PoolManager plug-in, written from its callers: named pools
// that reuse inactive instances of their prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    /// <summary>Registers itself under poolName when it wakes; its instances are its children.</summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        public List<Transform> prefabs = new List<Transform>();

        void Awake() { PoolManager.Pools[poolName] = this; }

        public Transform Spawn(string prefabName, Vector3 position, Quaternion rotation)
        {
            Transform instance = null;
            foreach (Transform child in transform.children)
            {
                if (child.name == prefabName && !child.gameObject.activeSelf) { instance = child; break; }
            }
            if (instance == null)
            {
                Transform prefab = prefabs.Find(p => p.name == prefabName);
                instance = ((GameObject)Instantiate(prefab.gameObject, position, rotation)).transform;
                instance.gameObject.SetActive(false);
                instance.parent = transform;
            }
            instance.gameObject.SetActive(true);
            instance.position = position;
            return instance;
        }

        public void Despawn(Transform instance) { instance.gameObject.SetActive(false); }
    }
}
