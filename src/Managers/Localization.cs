/*
 * The languages the game can be shown in.
 */
namespace Managers
{
    public static class Localization
    {
        public enum LanguageType
        {
            En,
            Zh
        }
    }
}
