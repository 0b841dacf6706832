/*
 * Picks one random symbol per reel, starts every reel spinning toward it, and later turns the
 * picks into a combination for the base Gamble class through DefineCombination. The picks live in
 * totalSlots, which StartGambling fills and CheckResult reads, so StartGambling must run first.
 * The result comes either from the realtime timer in WaitForResults or from an early StopSpinning
 * call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Code.Game.Gambles.SlotMachine
{
    public class SlotMachine : Gamble
    {
        [SerializeField] private ReelRotation[] reels;
        [SerializeField] private int timeToStopRotation;
        [SerializeField] private Slot[] slots;

        private List<Slot> totalSlots;

        private ICombination combination;
    
        public override void StartGambling()
        {
            totalSlots = new List<Slot>(reels.Length);
        
            foreach (var reel in reels)
            {
                // The int overload of Random.Range excludes its upper bound, so with 6 slots the
                // index is 0 to 5.
                var randomDigit = Random.Range(0, slots.Length);

                totalSlots.Add(slots[randomDigit]);

                reel.Rotate(slots[randomDigit]);
            }

            StartCoroutine(WaitForResults(timeToStopRotation));
        }

        public void StopSpinning()
        {
            // Cancels the pending WaitForResults so it cannot run CheckResult again after this
            // stop.
            StopAllCoroutines();
            
            foreach (var reel in reels)
            {
                reel.StopRotation();
            }

            CheckResult();
        }

        private IEnumerator WaitForResults(int seconds)
        {
            yield return new WaitForSecondsRealtime(seconds);
            
            CheckResult();
        }

        private void CheckResult()
        {
            combination = new SlotCombination(totalSlots);
            
            DefineCombination(combination);
        }
    }
}
