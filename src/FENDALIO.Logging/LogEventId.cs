/*
 * Groups event ids for verbose debug logging; it defines one, numbered 9000.
 */
namespace FENDALIO.Logging
{
    public static class LogEventId
    {
        public enum VerboseDebugLogIds
        {
            CatchAllTraceFatal = 9000
        }
    }
}
