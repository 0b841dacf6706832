/*
 * Rates five cards once, at construction, into a jacks-or-better hand. Ranks are sorted ascending
 * and same-rank group sizes descending, and the hands are then tried from best to worst, so the
 * first match wins. Example: A,2,3,4,5 sorts to 2,3,4,5,A. That gives five groups, and although A
 * minus 2 is 12, the Ace-and-Five case makes it a straight.
 */
using System.Linq;

namespace Code.Game.Gambles.Pocker.Cards {
    public enum PokerHand {
        Nothing,
        JacksOrBetter,
        TwoPair,
        ThreeOfAKind,
        Straight,
        Flush,
        FullHouse,
        FourOfAKind,
        StraightFlush,
        RoyalFlush
    }

    /// <summary>
    /// The jacks-or-better hand of five cards.
    /// </summary>
    public class CardCombination : ICombination {
        private readonly PokerHand hand;

        public CardCombination(Card[] cards) {
            hand = Rate(cards);
        }

        public PokerHand GetHand() {
            return hand;
        }

        private static PokerHand Rate(Card[] cards) {
            var ranks = cards.Select(c => c.GetRank()).OrderBy(r => r).ToArray();
            // Sizes of the same-rank groups, largest first.
            var groups = ranks.GroupBy(r => r).Select(g => g.Count()).OrderByDescending(n => n).ToArray();
            // Every card is compared against the first card's suit.
            var flush = cards.All(c => c.GetSuits() == cards[0].GetSuits());
            // Five ranks in a row, or the ace below the two.
            var straight = groups.Length == 5 && (ranks[4] - ranks[0] == 4
                                                  || ranks[4] == CardRank.Ace && ranks[3] == CardRank.Five);

            // Only 10-J-Q-K-A starts at Ten. The wheel A-2-3-4-5 starts at Two, so it rates as a
            // plain straight flush.
            if (straight && flush) return ranks[0] == CardRank.Ten ? PokerHand.RoyalFlush : PokerHand.StraightFlush;
            if (groups[0] == 4) return PokerHand.FourOfAKind;
            if (groups[0] == 3 && groups[1] == 2) return PokerHand.FullHouse;
            if (flush) return PokerHand.Flush;
            if (straight) return PokerHand.Straight;
            if (groups[0] == 3) return PokerHand.ThreeOfAKind;
            if (groups[0] == 2 && groups[1] == 2) return PokerHand.TwoPair;
            // Only one pair can remain at this point. J,J,4,7,9 rates JacksOrBetter, and
            // 10,10,4,7,9 rates Nothing.
            if (ranks.GroupBy(r => r).Any(g => g.Count() == 2 && g.Key >= CardRank.Jack)) return PokerHand.JacksOrBetter;
            return PokerHand.Nothing;
        }
    }
}
