/*
 * Pays slot results against an ordered prize list.
 */
using System;
using UnityEngine;

namespace Code.Game.Gambles.SlotMachine
{
    /// <summary>
    /// Serves SlotMachine and UiSlotMachine alike: the first prize whose pattern Equals the result
    /// pays.
    /// </summary>
    public class SlotsManager : BetGambleManager
    {
        [SerializeField] private Prize[] prizes;

        /// <summary>
        /// StartRound refuses while a stake is unpaid, so moves made mid-spin do nothing.
        /// </summary>
        public override void MakeAMove()
            => StartRound();

        protected override int GetMultiplier(ICombination combination)
        {
            foreach (var prize in prizes)
            {
                // Prize order decides the payout when several patterns match. No match pays 0,
                // which means Lose.
                if (prize.GetPattern().Equals(combination))
                    return prize.GetMultiplier();
            }

            return 0;
        }

        [Serializable]
        public class Prize
        {
            [SerializeField] private SlotCombination pattern;
            [SerializeField] private int multiplier;

            public SlotCombination GetPattern()
                => pattern;

            public int GetMultiplier()
                => multiplier;
        }
    }
}
