using UnityEngine;

namespace Code.Game
{
    /// <summary>
    /// The player's money, kept in PlayerPrefs.
    /// </summary>
    public static class Currency
    {
        private const string Key = "Currency";

        public static int GetValue()
            => PlayerPrefs.GetInt(Key);

        public static void SetValue(int value)
            => PlayerPrefs.SetInt(Key, value);
    }
}
