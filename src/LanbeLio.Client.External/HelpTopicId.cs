/*
 * Enumerates seven help topics, valued zero through six by declaration order, so reordering
 * changes their numbers.
 */
namespace LanbeLio.Client.External
{
    public enum HelpTopicId
    {
        General,
        Settings,
        IdentifierLookup,
        Formulas,
        Templates,
        Charting,
        Screening
    };
}
