/*
 * Holds a list of slots and compares it to another combination by slot id, ignoring order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Code.Game.Gambles.SlotMachine {
    [System.Serializable]
    public class SlotCombination : ICombination {
        [SerializeField] private List<Slot> slots;

        public SlotCombination(List<Slot> slots) {
            this.slots = slots;
        }

        public List<Slot> GetSlots() {
            return slots;
        }

        public override bool Equals(object obj) {
            if (obj == null || GetType() != obj.GetType()) return false;
            var fromObj = (SlotCombination) obj;
            var matches = new List<int>();

            // The shorter list is matched into the longer one (this one's list when counts are
            // equal): each of its slots claims the first unclaimed slot with the same id. So {A,
            // B} equals {B, A, A}, while {A, A} does not equal {A, B, C} because the second A
            // finds no free match.
            if (fromObj.slots.Count < slots.Count) {
                for (var j = 0; j < fromObj.slots.Count; ++j)
                for (var k = 0; k < slots.Count; ++k)
                    if (fromObj.slots[j].GetId() == slots[k].GetId() && !matches.Contains(k)) {
                        matches.Add(k);
                        break;
                    }

                return fromObj.slots.Count == matches.Count;
            }

            for (var j = 0; j < slots.Count; ++j)
            for (var k = 0; k < fromObj.slots.Count; ++k)
                if (slots[j].GetId() == fromObj.slots[k].GetId() && !matches.Contains(k)) {
                    matches.Add(k);
                    break;
                }

            return slots.Count == matches.Count;
        }
    }
}
