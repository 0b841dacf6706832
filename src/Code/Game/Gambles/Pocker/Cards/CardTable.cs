using UnityEngine;

namespace Code.Game.Gambles.Pocker.Cards {
    /// <summary>
    /// The table's five cards; the last one awoken is the instance.
    /// </summary>
    public class CardTable : MonoBehaviour {
        private static CardTable instance;

        [SerializeField] private Card[] cards;

        public static CardTable GetInstance() {
            return instance;
        }

        public Card[] GetCards() {
            return cards;
        }

        private void Awake() {
            instance = this;
        }
    }
}
