/*
 * Plays a poker round in two moves. The first MakeAMove stakes and deals, and isDealt becomes true
 * only if StartRound took the stake. The second clears isDealt before ContinueGambling, so the
 * draw's combination passes the check below and gets paid. A combination reported while isDealt is
 * true is the deal's and is ignored.
 */
using System;
using Code.Game.Gambles.Pocker.Cards;
using UnityEngine;

namespace Code.Game.Gambles.Pocker {
    /// <summary>
    /// The first move stakes and deals, the second draws; only the draw's hand is paid.
    /// </summary>
    public class PokerManager : BetGambleManager {
        [SerializeField] private Payout[] payTable;

        private bool isDealt;

        public override void MakeAMove() {
            if (isDealt) {
                isDealt = false;
                GambleInst.ContinueGambling();
            } else
                isDealt = StartRound();
        }

        protected override void OnGambleCombinationDefined(ICombination combination) {
            // The deal's hand is shown, not paid.
            if (!isDealt) base.OnGambleCombinationDefined(combination);
        }

        protected override void OnDisable() {
            // After a close, the next move deals a fresh round rather than drawing.
            isDealt = false;
            base.OnDisable();
        }

        /// <summary>
        /// The combination must be a CardCombination. A hand missing from payTable pays 0, and the
        /// round is lost. With a stake of 10 and FullHouse listed at 9, Money gains 90.
        /// </summary>
        protected override int GetMultiplier(ICombination combination) {
            var hand = ((CardCombination) combination).GetHand();
            foreach (var payout in payTable)
                if (payout.GetHand() == hand) return payout.GetMultiplier();
            return 0;
        }

        [Serializable]
        public class Payout {
            [SerializeField] private PokerHand hand;
            [SerializeField] private int multiplier;

            public PokerHand GetHand() {
                return hand;
            }

            public int GetMultiplier() {
                return multiplier;
            }
        }
    }
}
