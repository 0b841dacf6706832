namespace Code.Game.Gambles
{
    /// <summary>
    /// A game's result, as its Gamble reports it.
    /// </summary>
    public interface ICombination
    {
    }
}
