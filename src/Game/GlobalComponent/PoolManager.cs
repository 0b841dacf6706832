using System.Collections.Generic;
using UnityEngine;

namespace Game.GlobalComponent
{
    public class PoolManager : MonoBehaviour
    {
        public static PoolManager Instance { get; private set; }

        // Every copy made of each prefab; the inactive ones are free.
        private readonly Dictionary<GameObject, List<GameObject>> m_Copies = new Dictionary<GameObject, List<GameObject>>();

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// A returned copy of the prefab if there is one, else a new copy; active either way.
        /// </summary>
        public GameObject GetFromPool(GameObject prefab)
        {
            List<GameObject> copies;
            if (!m_Copies.TryGetValue(prefab, out copies))
            {
                copies = new List<GameObject>();
                m_Copies.Add(prefab, copies);
            }
            var obj = copies.Find(copy => !copy.activeSelf);
            if (obj == null)
            {
                obj = Instantiate(prefab);
                copies.Add(obj);
            }
            obj.SetActive(true);
            return obj;
        }

        public void ReturnToPool(GameObject obj)
        {
            obj.SetActive(false);
        }
    }
}
