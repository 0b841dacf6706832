using System;
using UnityEngine;

namespace Game.Items
{
    public class GameItem : MonoBehaviour
    {
        public int ID;
        public ShopVariables ShopVariables;
    }

    /// <summary>
    /// What the shop asks of the player before it sells the item.
    /// </summary>
    [Serializable]
    public class ShopVariables
    {
        public int VipLvl;
        public int playerLvl;
    }
}
