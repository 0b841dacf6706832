using UnityEngine;

namespace Code.Game.Gambles {
    public abstract class Gamble : MonoBehaviour {
        public static event GambleCombinationDefined OnGambleCombinationDefined;

        public abstract void StartGambling();

        /// <summary>
        /// The second step of a game; the slot machines have none.
        /// </summary>
        public virtual void ContinueGambling() {
        }

        protected void DefineCombination(ICombination combination) {
            OnGambleCombinationDefined?.Invoke(combination);
        }
    }
}
