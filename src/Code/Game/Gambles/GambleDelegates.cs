/*
 * Callback shapes for bet, money, state and result changes of a gamble.
 */
namespace Code.Game.Gambles
{
    public delegate void BetChanged(int index, int value);

    public delegate void GambleMoneyChanged(int money);

    public delegate void GambleStateChanged(GambleState state);

    public delegate void GambleCombinationDefined(ICombination combination);
}
