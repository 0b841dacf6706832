/*
 * Keeps the selected bet from a serialized list of amounts, and clears the selection when
 * Currency.GetValue() cannot cover a bet. Every change, including the reset on enable, goes out
 * through the static OnBetChanged event. The next-bet methods search forward with wrap-around and
 * skip bets the player cannot afford.
 */
using UnityEngine;

namespace Code.Game.Gambles
{
    public class BetManager : MonoBehaviour
    {
        public static event BetChanged OnBetChanged;

        [SerializeField] 
        private int[] bets;
        
        private int currentBetValue;
        /// <summary>
        /// A value of -1 means no bet is selected, and ResetBet pairs it with a value of 0.
        /// </summary>
        private int currentBetIndex = -1;

        private void OnEnable() 
            => ResetBet();

        public int[] GetBets()
            => bets;

        public void SetCurrentBetByIndex(int index)
        {
            if (index < 0)
            {
                ResetBet();
                return;
            }

            // The index is not checked against bets.Length, so it must be below that length.
            if (Currency.GetValue() >= bets[index])
            {
                currentBetValue = bets[index];
                currentBetIndex = index;
                OnBetChanged?.Invoke(currentBetIndex, currentBetValue);
            }
            else
                ResetBet();
        }

        public void SetCurrentBetByValue(int value)
        {
            if (Currency.GetValue() >= value)
            {
                currentBetValue = value;
                // The value may be absent from bets, and then the index becomes -1 while the value
                // is still kept.
                currentBetIndex = System.Array.IndexOf(bets, value);

                OnBetChanged?.Invoke(currentBetIndex, currentBetValue);
            }
            else
                ResetBet();
        }
        
        public int GetCurrentBetIndex()
            => currentBetIndex;
        
        public int GetCurrentBetValue()
            => currentBetValue;

        /// <summary>
        /// This returns the last affordable entry in list order, so {10, 50, 100} with 60 currency
        /// gives 50, and no affordable entry gives 0.
        /// </summary>
        public int GetMaxBetValue()
        {
            var result = 0;
            for (int i = 0; i < bets.Length; i++)
            {
                if (Currency.GetValue() >= bets[i])
                    result = bets[i];
            }

            return result;
        }
        
        public int GetNextBetIndex()
        {
            var i = currentBetIndex;
            // The search stops at last, so each slot is checked once. For {10, 50, 100} with
            // current 2 and currency 20, it wraps to 0.
            var last = currentBetIndex < 0 ? bets.Length - 1 : currentBetIndex;
            while (true)
            {
                i = GetNext(i, bets.Length);

                if (i < 0)
                    return -1;
                
                if (Currency.GetValue() >= bets[i])
                    break;
                
                if (i == last)
                    return -1;
            }
                
            return i;
        }
        
        public int GetNextBetValue()
        {
            // This searches after the current bet, then wraps up to and including it, and returns
            // the amount instead of the index.
            var i = currentBetIndex;
            for (var u = i+1; u < bets.Length; u++)
            {
                if (Currency.GetValue() >= bets[u])
                    return bets[u];
            }
            
            for (var u = 0; u <= i; u++)
            {
                if (Currency.GetValue() >= bets[u])
                    return bets[u];
            }

            return 0;
        }

        public void ResetBet()
        {
            currentBetValue = 0;
            currentBetIndex = -1;
            OnBetChanged?.Invoke(currentBetIndex, currentBetValue);
        }

        private static int GetNext(int current, int length)
        {
            if (length == 0)
                return -1;

            // From -1 or the last slot this wraps to 0, so length 3 steps 0→1→2→0.
            return (current < 0 || current >= length - 1 || length == 1) ? 0 : current + 1;
        }
    }
}
