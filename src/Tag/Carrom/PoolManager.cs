/*
 * Thin wrapper that spawns and despawns test objects through the pool named TestObj in the global
 * PoolManager.
 */
using UnityEngine;

namespace Tag.Carrom
{
    public class PoolManager : MonoBehaviour
    {
        public static PoolManager Instance;
        public Transform prefabTestObj;

        private void Awake()
        {
            Instance = this;
        }
        public Transform SpawnTestObj()
        {
            return global::PoolManager.Pools["TestObj"].Spawn(prefabTestObj);
        }
        public void DespawnTestObj(Transform t)
        {
            global::PoolManager.Pools["TestObj"].Despawn(t);
        }
        public void DespawnAllTestObj()
        {
            // Returns every object spawned from that pool, not just one.
            global::PoolManager.Pools["TestObj"].DespawnAll();
        }
    }
}
