public static class Constants
{
    // Members are named as the scenes they load.
    public enum Scenes
    {
        Menu,
        Game
    }

    public enum MenuState
    {
        None,
        SelectLevel
    }
}
