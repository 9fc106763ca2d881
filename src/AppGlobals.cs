/*
 * Global state that the other version's code uses beside AppContext: GameVersion is the game path
 * segment in the market URLs; LogWindow and LogListener are log targets that nothing sets here.
 */
public static class AppGlobals
{
    public static dynamic LogWindow;
    public static dynamic LogListener;
    public static string GameVersion = "fc26";
}
