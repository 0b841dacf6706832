using System;
using UnityEngine;

namespace Game.GlobalComponent.Qwest
{
    /// <summary>
    /// A quest step that rewards the player with an item to buy.
    /// </summary>
    public class QuestNodeBuyItem : MonoBehaviour
    {
        public BuyItemReward BuyItemReward;
    }

    [Serializable]
    public class BuyItemReward
    {
        public bool rewardIsACarNotAWeapon;
    }
}
