/*
 * A registry of items; the last instance awoken becomes Instance.
 */
using UnityEngine;

namespace Game.Items
{
    public class ItemsManager : MonoBehaviour
    {
        public static ItemsManager Instance { get; private set; }

        [SerializeField]
        private GameItem[] m_Items;

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// The first item with that ID, or null.
        /// </summary>
        public GameItem GetItem(int id)
        {
            // Items are searched in array order, so with duplicate IDs the earlier entry wins.
            foreach (var item in m_Items)
            {
                if (item.ID == id)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
