/*
 * Names the categories a trace message can be filed under.
 */
namespace FENDALIO.Logging
{
    public enum TraceCategory
    {
        BL,
        CommunicationLogging,
        Debug,
        Error,
        HttpRequestCOM,
        IL,
        Service,
        Web
    }
}
