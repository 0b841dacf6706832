/*
 * Runs the same round as SlotMachine, but drives UiReelRotation reels. Each reel gets a random
 * symbol, which is stored in totalSlots and sent to the reel. After timeToStopRotation realtime
 * seconds, or on an early StopSpinning call, a combination built from those picks goes to
 * DefineCombination. StartGambling must run before either result path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Code.Game.Gambles.SlotMachine
{
    public class UiSlotMachine : Gamble
    {
        [SerializeField] private UiReelRotation[] reels;
        [SerializeField] private int timeToStopRotation;
        [SerializeField] private Slot[] slots;

        private List<Slot> totalSlots;

        private ICombination combination;
    
        public override void StartGambling()
        {
            totalSlots = new List<Slot>(reels.Length);
        
            foreach (var reel in reels)
            {
                // The range excludes slots.Length, so the index always falls inside the slots
                // array.
                var randomDigit = Random.Range(0, slots.Length);

                totalSlots.Add(slots[randomDigit]);

                reel.Rotate(slots[randomDigit]);
            }

            StartCoroutine(WaitForResults(timeToStopRotation));
        }

        public void StopSpinning()
        {
            // Stops the timer coroutine first so the result is not defined a second time when it
            // would have elapsed.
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
