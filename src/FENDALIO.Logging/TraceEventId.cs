/*
 * Numbers trace events in blocks: component start at 1000, a service call at 2000, clipboard
 * listening from 3000 and chain repair from 3100.
 */
namespace FENDALIO.Logging
{
    public enum TraceEventId
    {
        ComponentInitialization_WebTrace = 1000,
        ServiceCall_LoginSuccessfulEvent = 2000,
        /// <summary>
        /// Members without a value count up from here, so ClipboardNotifier__Disable is 3001 and
        /// SetClipboardViewerStrategy__DestroyChangeClipboardChain is 3011; inserting a member
        /// shifts every later id.
        /// </summary>
        ClipboardNotifier__OnClipboardChanged = 3000,
        ClipboardNotifier__Disable,
        ClipboardNotifier__Enable,
        FormatListenerStrategy__Initialize,
        FormatListenerStrategy__HandleClipboardUpdate,
        FormatListenerStrategy__HandleDestroy,
        FormatListenerStrategy__DestroyRemoveListener,
        SetClipboardViewerStrategy__InitializeSetClipboardViewer,
        SetClipboardViewerStrategy__HandleUpdatedCHANGECBCHAIN,
        SetClipboardViewerStrategy__HandledSendMessageDRAWCLIPBOARD,
        SetClipboardViewerStrategy__HandledWarningDRAWCLIPBOARDLoop,
        SetClipboardViewerStrategy__DestroyChangeClipboardChain,
        /// <summary>
        /// Starts a new block at 3100, leaving a gap after 3011; the five members after it are 3101
        /// to 3105.
        /// </summary>
        ClipboardChainRepairer__FileChanged = 3100,
        ClipboardChainRepairer__WriteListToFile,
        ClipboardChainRepairer__ReadListFromFile,
        ClipboardChainRepairer__AddActiveCliboardHandleEvent,
        ClipboardChainRepairer__RemoveActiveCliboardHandleEvent,
        ClipboardChainRepairer__SuccessRepairChain
    }
}
