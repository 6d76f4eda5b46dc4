using ProtoBuf;
namespace LanbeLio.Excel.External
{
    /// <summary>
    /// List of LanbeLio Add-In capabilities.
    /// </summary>
    public enum OfficeCapability
    {
        /// <summary>
        /// Whether to track usage or not.
        /// </summary>
        EnhancedUsageTrackingEnabled = 1268
    }

    /// <summary>
    /// Protobuf serialises these members as their integer values, so the numbers, not the names,
    /// decide what is written and read. Renaming a member is harmless, but renumbering changes
    /// both. A member without an initializer takes the previous value plus one. AlwaysOn through
    /// CapFixedIncomeScreening run 0 to 23. The count then restarts at 25 for
    /// CapNoExcelUpdateNotification, at 32 for CapBasicdata, at 59 for QuickLinksShortcutKeys and
    /// at 63 for ContentLibrary2, ending with NoOfficeUsageTracking at 72. Values 24, 31, 42 to 58
    /// and 62 are unused. Inserting or removing a member shifts every later one up to the next
    /// explicit value. For example, a new member placed just before CapFixedIncomeScreening would
    /// move it from 23 to 24. Append new members after NoOfficeUsageTracking or give them an
    /// explicit unused value, and do not hand a removed member's value to a new one.
    /// </summary>
    [ProtoContract]
    public enum OfficeFunctionalityItem
    {
        /// <summary>
        /// A always on.
        /// </summary>
        AlwaysOn = 0,
        /// <summary>
        /// A excel data.
        /// </summary>
        ExcelData,
        /// <summary>
        /// A xl templates.
        /// </summary>
        XLTemplates,
        /// <summary>
        /// A screening.
        /// </summary>
        Screening,
        /// <summary>
        /// A charting.
        /// </summary>
        Charting,
        /// <summary>
        /// A pres center copy paste.
        /// </summary>
        PresCenterCopyPaste,
        /// <summary>
        /// A prop data.
        /// </summary>
        PropData,
        /// <summary>
        /// A financials search.
        /// </summary>
        FinancialsSearch,
        /// <summary>
        /// A expense code.
        /// </summary>
        ExpenseCode,
        /// <summary>
        /// A platform links.
        /// </summary>
        PlatformLinks,
        /// <summary>
        /// A update notification.
        /// </summary>
        UpdateNotification,
        /// <summary>
        /// A formula lookup.
        /// </summary>
        FormulaLookup,
        /// <summary>
        /// A content library.
        /// </summary>
        ContentLibrary,
        /// <summary>
        /// A table of contents.
        /// </summary>
        TableOfContents,
        /// <summary>
        /// A shortcut keys.
        /// </summary>
        ShortcutKeys,
        /// <summary>
        /// A cap no ft data.
        /// </summary>
        CapNoFTData,
        /// <summary>
        /// A cap excel download international.
        /// </summary>
        CapExcelDownloadInternational,
        /// <summary>
        /// A cap excel download north american.
        /// </summary>
        CapExcelDownloadNorthAmerican,
        /// <summary>
        /// A cap transaction management.
        /// </summary>
        CapTransactionManagement,
        /// <summary>
        /// A cap coverage management.
        /// </summary>
        CapCoverageManagement,
        /// <summary>
        /// A cap mailing list.
        /// </summary>
        CapMailingList,
        /// <summary>
        /// A cap mandatory expense code.
        /// </summary>
        CapMandatoryExpenseCode,
        /// <summary>
        /// A cap prop fin write.
        /// </summary>
        CapPropFinWrite,
        /// <summary>
        /// A cap fixed income screening.
        /// </summary>
        CapFixedIncomeScreening,
        /// <summary>
        /// A cap no excel update notification.
        /// </summary>
        CapNoExcelUpdateNotification = 25,
        /// <summary>
        /// A cap no exe download.
        /// </summary>
        CapNoExeDownload,
        /// <summary>
        /// A cap real time excel.
        /// </summary>
        CapRealTimeExcel,
        /// <summary>
        /// A cap prop fin read.
        /// </summary>
        CapPropFinRead,
        /// <summary>
        /// A cap expense code but not required.
        /// </summary>
        CapExpenseCodeButNotRequired,
        /// <summary>
        /// A cap general expense code.
        /// </summary>
        CapGeneralExpenseCode,
        /// <summary>
        /// A cap basicdata.
        /// </summary>
        CapBasicdata = 32,
        /// <summary>
        /// A cap financial view allfilings.
        /// </summary>
        CapFinancialViewAllfilings,
        /// <summary>
        /// A cap excel plugin.
        /// </summary>
        CapExcelPlugin,
        /// <summary>
        /// A cap office quick links.
        /// </summary>
        CapOfficeQuickLinks,
        /// <summary>
        /// A cap office shortcuts.
        /// </summary>
        CapOfficeShortcuts,

        /// <summary>
        /// A shortcut keys settings form.
        /// </summary>
        ShortcutKeysSettingsForm,
        /// <summary>
        /// A excel plugin log in.
        /// </summary>
        ExcelPluginLogin,
        /// <summary>
        /// A word plugin log in.
        /// </summary>
        WordPluginLogin,
        /// <summary>
        /// A powerpoint plugin log in.
        /// </summary>
        PowerpointPluginLogin,
        /// <summary>
        /// A pptt template.
        /// </summary>
        PPTTemplate,

        /// <summary>
        /// A quick links shortcut keys.
        /// </summary>
        QuickLinksShortcutKeys = 59,
        /// <summary>
        /// A popup settings form.
        /// </summary>
        PopupSettingsForm,
        /// <summary>
        /// A cap transaction screening.
        /// </summary>
        CapTransactionScreening,
        /// <summary>
        /// A content library 2.
        /// </summary>
        ContentLibrary2 = 63,
        /// <summary>
        /// A office usage tracking.
        /// </summary>
        OfficeUsageTracking,
        /// <summary>
        /// A excel charting new.
        /// </summary>
        ExcelChartingNew,
        /// <summary>
        /// A power point charting.
        /// </summary>
        PowerPointCharting,
        /// <summary>
        /// A word charting.
        /// </summary>
        WordCharting,
        /// <summary>
        /// A content library 2 group sync.
        /// </summary>
        ContentLibrary2GroupSync,
        /// <summary>
        /// A pres center groups.
        /// </summary>
        PresCenterGroups,
        /// <summary>
        /// A master color palette.
        /// </summary>
        MasterColorPalette,
        /// <summary>
        /// A pres center groups architect.
        /// </summary>
        PresCenterGroupsArchitect,
        /// <summary>
        /// A no office usage tracking.
        /// </summary>
        NoOfficeUsageTracking
    }
}
