/*
 * The phases of a gamble round, including its two outcomes.
 */
namespace Code.Game.Gambles
{
    public enum GambleState
    {
        Gambling,
        Pause,
        Win,
        Lose
    }
}
