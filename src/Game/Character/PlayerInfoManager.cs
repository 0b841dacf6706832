namespace Game.Character
{
    /// <summary>
    /// The player's VIP level and level.
    /// </summary>
    public static class PlayerInfoManager
    {
        public static int VipLevel;
        public static int Level;
    }
}
