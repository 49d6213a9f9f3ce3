/*
 * Name-keyed registry of object pools. Each Pool adds itself through Regist during its own Awake.
 * Callers fetch an object by pool name, optionally positioned and rotated, or get the pool itself.
 * An unknown name logs an error and yields null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tan.Pool
{
    public class PoolContainer : MonoBehaviour
    {
        private bool isAfterAwake;

        private Dictionary<string, EZObjectPools.EZObjectPool> pools = new Dictionary<string, EZObjectPools.EZObjectPool>();

        private void Start()
        {
            isAfterAwake = true;
        }

        public void Regist(string name, EZObjectPools.EZObjectPool pool)
        {
            // Dictionary.Add throws on a duplicate key, so two pool objects with the same name
            // cannot both register.
            pools.Add(name, pool);
        }

        public GameObject GetObject(string poolName)
        {
            return GetObject(poolName, Vector3.zero, Quaternion.identity);
        }

        public GameObject GetObject(string poolName, Vector3 position)
        {
            return GetObject(poolName, position, Quaternion.identity);
        }

        public GameObject GetObject(string poolName, Vector3 position, Quaternion rotation)
        {
            GameObject obj = null;
            var p = GetPool(poolName);
            if (p != null)
            {
                // obj ends up as whatever the pool's out argument sets; the bool result is not
                // checked.
                p.TryGetNextObject(position, rotation, out obj);
            }
            else
            {
                Test.Logger.Error(poolName + " key is not exsit in the pools", "[ Pool ]");
            }
            return obj;
        }

        public EZObjectPools.EZObjectPool GetPool(string poolName)
        {
            EZObjectPools.EZObjectPool pool;
            // An unknown name leaves the out value at its default, so null is returned.
            pools.TryGetValue(poolName, out pool);
            return pool;
        }
    }
}
