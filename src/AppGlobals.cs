/*
 * The same global state under the names the other version's code uses: ir is the main window, it
 * the form registered as AppContext.LogF, D8949629 the data folder and ix the game path segment in
 * the market URLs. D22EEC12 and fuv are log targets that nothing sets here.
 */
public static class AppGlobals
{
    public static FifaJiekaByToken.Main ir => AppContext.MainForm;
    public static SbcMainForm it => AppContext.LogF;
    public static dynamic D22EEC12;
    public static dynamic fuv;
    public static string D8949629 => AppContext.FjbFolderBasePath;
    public static string ix = "fc26";
}
