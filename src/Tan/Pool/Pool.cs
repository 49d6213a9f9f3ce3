/*
 * On wake, registers this object's EZObjectPool with a PoolContainer under the object's name,
 * taking the container from the parent or else from an object named ***PoolContainer.
 */
using UnityEngine;

namespace Tan.Pool
{
    public class Pool : MonoBehaviour
    {
        private void Awake()
        {
            RegistToPools();
        }

        private void RegistToPools()
        {
            var c = transform.parent.GetComponent<PoolContainer>();
            if (c == null)
            {
                c = GameObject.Find("***PoolContainer").GetComponent<PoolContainer>();
            }
            c.Regist(gameObject.name, GetComponent<EZObjectPools.EZObjectPool>());
        }
    }
}
