using UnityEngine;

namespace Code.Game.Gambles.Pocker.Cards {
    /// <summary>
    /// The card prefabs whose rank, suit and sprite are dealt onto the table's cards.
    /// </summary>
    public class Deck : MonoBehaviour {
        [SerializeField] private Card[] cards;

        public Card[] GetCards() {
            return cards;
        }
    }
}
