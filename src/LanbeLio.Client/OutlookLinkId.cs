/*
 * Assigns fixed numeric identifiers to link types, numbered 100 to 123 with 105 skipped.
 */
using LanbeLio.Client;

namespace LanbeLio.Client
{
    public enum OutlookLinkId
    {
        linkMELMEFENIsConnected = 100,
        linkMELMEFENOutlookRoot = 101,
        linkMELMEFENRedirect = 102,
        linkMELMEFENData = 103,
        linkMELMEFENCapability = 104,
        /// <summary>
        /// No member holds 105, so casting 105 to this type yields an undefined enum value.
        /// </summary>
        linkMELMEFENLogin = 106,
        linkMELMEFENCompanySearch = 107,
        linkMELMEFENClickThrough = 108,
        linkMELMEFENSystemInfo = 109,
        linkMELMEFENPostErrorLog = 110,
        linkMELMEFENDownloadFinancials = 111,
        linkMELMEFENCompSetList = 112,
        linkMELMEFENCompSetGet = 113,
        linkCIQSECSearch = 114,
        linkMELMEFENCompSetCreate = 115,
        linkMELMEFENBrowser = 116,
        linkMELMEFENHelp = 117,
        linkMELMEFENMenuXML = 118,
        linkMELMEFENTemplatesList = 119,
        linkMELMEFENTemplateGet = 120,
        linkMELMEFENAllSecuritiesGet = 121,
        linkMELMEFENTransactionSearch = 122,
        /// <summary>
        /// This is the last member, at 123; a cast from any number outside the listed values still
        /// compiles but matches no name.
        /// </summary>
        linkMELMEFENAllFormulaMetricNamesGet = 123
    }
}
