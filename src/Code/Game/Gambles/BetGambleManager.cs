using UnityEngine;

namespace Code.Game.Gambles {
    /// <summary>
    /// Takes the stake from the BetManager and pays the round it started; shared by the slots and
    /// the poker manager.
    /// </summary>
    public abstract class BetGambleManager : GambleManager {
        [SerializeField] protected BetManager betManager;

        // The stake of the round in play, 0 when none is: a round is paid once.
        private int stake;

        /// <summary>
        /// Nothing happens while a round is unscored, without a stake or with too little Money.
        /// </summary>
        protected bool StartRound() {
            var bet = betManager.GetCurrentBetValue();
            if (stake > 0 || bet <= 0 || Money < bet) return false;

            stake = bet;
            Money -= bet;
            Currency.SetValue(Money);
            CallEvent(Money);
            SetGambleState(GambleState.Gambling);
            GambleInst.StartGambling();
            return true;
        }

        /// <summary>
        /// The multiplier the game's pay table gives the result, 0 when it wins nothing.
        /// </summary>
        protected abstract int GetMultiplier(ICombination combination);

        protected override void OnGambleCombinationDefined(ICombination combination) {
            if (stake == 0) return;

            var multiplier = GetMultiplier(combination);
            Money += stake * multiplier;
            stake = 0;
            SetGambleState(multiplier > 0 ? GambleState.Win : GambleState.Lose);
            CallEvent(Money);
            Currency.SetValue(Money);
        }

        // Closing the mini-game destroys the table mid-round: its stake is lost, the next move plays.
        protected override void OnDisable() {
            stake = 0;
            base.OnDisable();
        }
    }
}
