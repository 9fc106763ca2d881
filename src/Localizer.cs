/*
 * Joins the given words into one phrase; there is no translation table in the code.
 */
public class Localizer
{
    public static string GetString(params string[] words) => string.Concat(words);
}
