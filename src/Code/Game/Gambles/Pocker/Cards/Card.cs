/*
 * Card ranks run from Two = 2 to Ace = 14, so each enum value is the card's face number and rank
 * differences count steps. Cards compare by rank alone.
 */
using System;
using UnityEngine;

namespace Code.Game.Gambles.Pocker.Cards {
    public enum CardRank {
        Two = 2,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Ten,
        Jack,
        Queen,
        King,
        Ace
    }

    public enum CardSuit {
        Clubs,
        Diamonds,
        Hearts,
        Spades
    }

    /// <summary>
    /// Ordered by rank.
    /// </summary>
    public class Card : MonoBehaviour, IComparable<Card> {
        [SerializeField] private CardRank rank;
        [SerializeField] private CardSuit suit;

        public CardRank GetRank() {
            return rank;
        }

        public void SetRank(CardRank rank) {
            this.rank = rank;
        }

        public CardSuit GetSuits() {
            return suit;
        }

        public void SetSuit(CardSuit suit) {
            this.suit = suit;
        }

        /// <summary>
        /// Suit never breaks a tie, so two cards of equal rank compare as 0.
        /// </summary>
        public int CompareTo(Card other) {
            return rank.CompareTo(other.rank);
        }
    }
}
