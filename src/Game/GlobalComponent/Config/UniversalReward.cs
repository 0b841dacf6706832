using System;

namespace Game.GlobalComponent.Config
{
    /// <summary>
    /// What a quest pays.
    /// </summary>
    [Serializable]
    public class UniversalReward
    {
        public int Money;
    }
}
