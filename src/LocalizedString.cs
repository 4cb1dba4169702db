/*
 * Looks up the text of a Lang row of Data.lang in the current language, English unless set
 * otherwise.
 */
using DataTypes;

public class LocalizedString
{
    /// <summary>
    /// The current language: "en", "fr", "de" or "nl".
    /// </summary>
    public static string language = "en";

    /// <summary>
    /// The text of the row with this id in the current language, or the id when no row has it.
    /// </summary>
    public static string Localize(string id)
    {
        foreach (Lang row in Data.lang.rows)
        {
            if (row.id == id)
            {
                switch (language)
                {
                    case "fr": return row.fr;
                    case "de": return row.de;
                    case "nl": return row.nl;
                    default: return row.en;
                }
            }
        }
        return id;
    }
}
