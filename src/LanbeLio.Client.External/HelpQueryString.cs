/*
 * Builds the query-string tail for a help request from the plugin type and version in the default
 * settings and a help topic, which defaults to General.
 */
using System;
using FENDALIO.Utilities.Helper;

namespace LanbeLio.Client.External
{
    public class HelpQueryString
    {
        private HelpTopicId _topicId;

        public HelpQueryString()
            : this(HelpTopicId.General)
        { }

        public HelpQueryString(HelpTopicId topicId)
        {
            _topicId = topicId;
        }

        public override string ToString()
        {
            // The leading '&' means the result must go after an existing query part. Both enums
            // are sent as their integer codes.
            return "&appId=" + (Int32)RegistryOfficeSettings.Default.PluginType + "&helpTopicId=" + (Int32)_topicId + "&version=" +
                   RegistryOfficeSettings.Default.Version;
        }
    }

}
