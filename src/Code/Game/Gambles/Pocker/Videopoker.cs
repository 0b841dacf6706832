/*
 * Runs a five-card draw poker round on the cards held by CardTable. Start takes the table's first
 * five cards and deals, StartGambling deals afresh, and ContinueGambling redraws every card left
 * unselected. Both StartGambling and ContinueGambling end in WaitForResults, which after one
 * real-time second turns the cards face up and hands a CardCombination of them to
 * DefineCombination. Each deal shuffles the deck once: the hand uses shuffled positions 0 to 4 and
 * redraws use 5 to 9, so up to ten deck cards are read.
 */
using System;
using System.Collections;
using System.Linq;
using Code.Game.Gambles.Pocker.Cards;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

namespace Code.Game.Gambles.Pocker {
    public class Videopoker : Gamble {
        [SerializeField] private Deck deck;
        private readonly Card[] cards = new Card[5];

        private ICombination combination;
        private System.Collections.Generic.List<Card> randomCards;

        public override void StartGambling() {
            CardsShuffle();
            StartCoroutine(WaitForResults());
        }

        public override void ContinueGambling() {
            for (var m = 0; m < cards.Length; ++m)
                if (!cards[m].GetComponent<InteractableCard>().IsSelected()) {
                    cards[m].GetComponent<InteractableCard>().SetBacksideActive(true);
                    // Card m takes shuffled card m + 5, so no redraw repeats a dealt card; for
                    // example, unselected cards 1 and 3 get shuffled cards 6 and 8.
                    cards[m].SetRank(randomCards[m + 5].GetRank());
                    cards[m].SetSuit(randomCards[m + 5].GetSuits());
                    cards[m].GetComponent<Image>().sprite = randomCards[m + 5].GetComponent<Image>().sprite;
                }


            Array.Sort(cards);
            StartCoroutine(WaitForResults());
        }
        
        private IEnumerator WaitForResults() {
            yield return new WaitForSecondsRealtime(1f);

            foreach (var c in cards)
                if (c != null)
                    c.GetComponent<InteractableCard>().SetBacksideActive(false);
            CheckResult();
        }

        private void CheckResult() {
            combination = new CardCombination(cards);
            DefineCombination(combination);
        }

        private void Start() {
            for (var a = 0; a < cards.Length; ++a) cards[a] = CardTable.GetInstance().GetCards()[a];
            CardsShuffle();
        }

        private void CardsShuffle() {
            var rnd = new Random();
            randomCards = deck.GetCards().OrderBy(x => rnd.Next()).ToList();

            for (var a = 0; a < cards.Length; ++a) {
                cards[a].GetComponent<InteractableCard>().SetSelected(false);
                cards[a].GetComponent<InteractableCard>().SetBacksideActive(true);
                cards[a].SetRank(randomCards[a].GetRank());
                cards[a].SetSuit(randomCards[a].GetSuits());
                cards[a].GetComponent<Image>().sprite = randomCards[a].GetComponent<Image>().sprite;
            }
        }
    }
}
