/*
 * Joins the given words into one phrase; there is no translation table in the code.
 */
public class Localizer
{
    public static string GetString(params string[] words) => string.Concat(words);
}

public class LocalizationHelper
{
    public static string abz(string[] words) => Localizer.GetString(words);
}
