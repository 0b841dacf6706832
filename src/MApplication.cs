public static class MApplication
{
    // The state the menu opens in.
    public static Constants.MenuState MenuState;
}
