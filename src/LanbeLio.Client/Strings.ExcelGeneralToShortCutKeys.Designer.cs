namespace LanbeLio.Client {
    internal partial class Strings {

        internal static string Excel_General_CIQInvalidDataTypeId {
            get {
                return ResourceManager.GetString("Excel_General_CIQInvalidDataTypeId", resourceCulture);
            }
        }
        
        internal static string Excel_General_CIQInvalidFormulaName {
            get {
                return ResourceManager.GetString("Excel_General_CIQInvalidFormulaName", resourceCulture);
            }
        }
        
        internal static string Excel_General_CIQInvalidParameter {
            get {
                return ResourceManager.GetString("Excel_General_CIQInvalidParameter", resourceCulture);
            }
        }
        
        internal static string Excel_General_CIQInvalidValue {
            get {
                return ResourceManager.GetString("Excel_General_CIQInvalidValue", resourceCulture);
            }
        }
        
        internal static string Excel_General_CIQNA {
            get {
                return ResourceManager.GetString("Excel_General_CIQNA", resourceCulture);
            }
        }  
        internal static string Excel_General_CIQName {
            get {
                return ResourceManager.GetString("Excel_General_CIQName", resourceCulture);
            }
        }

        internal static string Excel_General_CIQNeedsQuotes {
            get {
                return ResourceManager.GetString("Excel_General_CIQNeedsQuotes", resourceCulture);
            }
        }
        
        internal static string Excel_General_ClickHereToEnableDisable {
            get {
                return ResourceManager.GetString("Excel_General_ClickHereToEnableDisable", resourceCulture);
            }
        }

        internal static string Excel_General_DefaultMessageTitle {
            get {
                return ResourceManager.GetString("Excel_General_DefaultMessageTitle", resourceCulture);
            }
        }
        
        internal static string Excel_General_DefaultTemplatePathContainsInvalidCharacters {
            get {
                return ResourceManager.GetString("Excel_General_DefaultTemplatePathContainsInvalidCharacters", resourceCulture);
            }
        }

        internal static string Excel_General_ExcelPlugin {
            get {
                return ResourceManager.GetString("Excel_General_ExcelPlugin", resourceCulture);
            }
        }
        
        internal static string Excel_General_InactiveCIQFormula {
            get {
                return ResourceManager.GetString("Excel_General_InactiveCIQFormula", resourceCulture);
            }
        }
        
        internal static string Excel_General_InvalidCellLocation {
            get {
                return ResourceManager.GetString("Excel_General_InvalidCellLocation", resourceCulture);
            }
        }
        
        internal static string Excel_General_InvalidIdentifierMsg {
            get {
                return ResourceManager.GetString("Excel_General_InvalidIdentifierMsg", resourceCulture);
            }
        }
        
        internal static string Excel_General_LaunchesCIQFilingsAndAnnualReports {
            get {
                return ResourceManager.GetString("Excel_General_LaunchesCIQFilingsAndAnnualReports", resourceCulture);
            }
        }
        
        internal static string Excel_General_NoCompaniesFound {
            get {
                return ResourceManager.GetString("Excel_General_NoCompaniesFound", resourceCulture);
            }
        }
        
        internal static string Excel_General_NoWorkbooksOpenWarning {
            get {
                return ResourceManager.GetString("Excel_General_NoWorkbooksOpenWarning", resourceCulture);
            }
        }
        
        internal static string Excel_General_PleaseSelectSingleCell {
            get {
                return ResourceManager.GetString("Excel_General_PleaseSelectSingleCell", resourceCulture);
            }
        }

        internal static string Excel_General_PluginName {
            get {
                return ResourceManager.GetString("Excel_General_PluginName", resourceCulture);
            }
        }
        
        internal static string Excel_General_PoundErrorMsg {
            get {
                return ResourceManager.GetString("Excel_General_PoundErrorMsg", resourceCulture);
            }
        }
        
        internal static string Excel_General_PreRefreshText {
            get {
                return ResourceManager.GetString("Excel_General_PreRefreshText", resourceCulture);
            }
        }
        
        internal static string Excel_General_SheetProtectedWarning {
            get {
                return ResourceManager.GetString("Excel_General_SheetProtectedWarning", resourceCulture);
            }
        }
        
        internal static string Excel_GoToSource_PasswordProtected {
            get {
                return ResourceManager.GetString("Excel_GoToSource_PasswordProtected", resourceCulture);
            }
        }
        
        internal static string Excel_GoToSource_WorksheetHidden {
            get {
                return ResourceManager.GetString("Excel_GoToSource_WorksheetHidden", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_AddIdentifierWithWPFHotkey {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_AddIdentifierWithWPFHotkey", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_AddSecurityWithWPFHotkey {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_AddSecurityWithWPFHotkey", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_AddTransactionWithWPFHotkey {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_AddTransactionWithWPFHotkey", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_andRole {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_andRole", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_AnnRegFiledDate {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_AnnRegFiledDate", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_ButtonTooltip {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_ButtonTooltip", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_BuyerInvestor {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_BuyerInvestor", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_FilterBySecurityType {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_FilterBySecurityType", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_FilterByTransactionType {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_FilterByTransactionType", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_FilterText {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_FilterText", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_IdentifierLookupText {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_IdentifierLookupText", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_NoResultsText {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_NoResultsText", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_OutOfBusinessText {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_OutOfBusinessText", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_OutputText {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_OutputText", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_OverwriteDataPrompt {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_OverwriteDataPrompt", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_PrimaryFeature {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_PrimaryFeature", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_SecuritiesIssued {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_SecuritiesIssued", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_SelectAllSecurities {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_SelectAllSecurities", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_SelectAllTransactions {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_SelectAllTransactions", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_SelectedIdentifiers {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_SelectedIdentifiers", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_Sellers {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_Sellers", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_ShowSecuritiesWithWPFHotkey {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_ShowSecuritiesWithWPFHotkey", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_ShowTransactionsWithWPFHotkey {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_ShowTransactionsWithWPFHotkey", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_Size {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_Size", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_TargetIssuer {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_TargetIssuer", resourceCulture);
            }
        }
        
        internal static string Excel_IdentifierLookup_TransactionType {
            get {
                return ResourceManager.GetString("Excel_IdentifierLookup_TransactionType", resourceCulture);
            }
        }
        
        internal static string Excel_Linking_LargeRangeWarningFormMsg {
            get {
                return ResourceManager.GetString("Excel_Linking_LargeRangeWarningFormMsg", resourceCulture);
            }
        }
        
        internal static string Excel_Linking_RangeSizeWarningTitle {
            get {
                return ResourceManager.GetString("Excel_Linking_RangeSizeWarningTitle", resourceCulture);
            }
        }
        
        internal static string Excel_Login_ConnectionFailed {
            get {
                return ResourceManager.GetString("Excel_Login_ConnectionFailed", resourceCulture);
            }
        }
        
        internal static string Excel_Login_PasswordErrorEscaped {
            get {
                return ResourceManager.GetString("Excel_Login_PasswordErrorEscaped", resourceCulture);
            }
        }
        
        internal static string Excel_Login_PluginOutOfDate {
            get {
                return ResourceManager.GetString("Excel_Login_PluginOutOfDate", resourceCulture);
            }
        }
        
        internal static string Excel_Login_UserExpired {
            get {
                return ResourceManager.GetString("Excel_Login_UserExpired", resourceCulture);
            }
        }

        internal static string Excel_ManualEdit_ChangeYaxisModeToAddNewSeries {
            get {
                return ResourceManager.GetString("Excel_ManualEdit_ChangeYaxisModeToAddNewSeries", resourceCulture);
            }
        }
        
        internal static string Excel_ManualEdit_ChangeYaxisModeToEditBlankSeries {
            get {
                return ResourceManager.GetString("Excel_ManualEdit_ChangeYaxisModeToEditBlankSeries", resourceCulture);
            }
        }
        
        internal static string Excel_NamedRange_HighNamedRangesNumber {
            get {
                return ResourceManager.GetString("Excel_NamedRange_HighNamedRangesNumber", resourceCulture);
            }
        }
        
        internal static string Excel_NamedRanges_UnsavedNamesPrompt {
            get {
                return ResourceManager.GetString("Excel_NamedRanges_UnsavedNamesPrompt", resourceCulture);
            }
        }

        internal static string Excel_Platform_LaunchHomepageTooltip {
            get {
                return ResourceManager.GetString("Excel_Platform_LaunchHomepageTooltip", resourceCulture);
            }
        }

        internal static string Excel_Platform_ViewTearsheetRightClickEscaped {
            get {
                return ResourceManager.GetString("Excel_Platform_ViewTearsheetRightClickEscaped", resourceCulture);
            }
        }
        
        internal static string Excel_Platform_ViewTearsheetRightClickWithHotkeyEscaped {
            get {
                return ResourceManager.GetString("Excel_Platform_ViewTearsheetRightClickWithHotkeyEscaped", resourceCulture);
            }
        }
        
        internal static string Excel_PresLinkSettings_CopyAsPrintedLabel {
            get {
                return ResourceManager.GetString("Excel_PresLinkSettings_CopyAsPrintedLabel", resourceCulture);
            }
        }
        
        internal static string Excel_PresLinkSettings_CopyAsScreenLabel {
            get {
                return ResourceManager.GetString("Excel_PresLinkSettings_CopyAsScreenLabel", resourceCulture);
            }
        }
        
        internal static string Excel_PresLinkSettings_CopyTypeLabel {
            get {
                return ResourceManager.GetString("Excel_PresLinkSettings_CopyTypeLabel", resourceCulture);
            }
        }
        
        internal static string Excel_PropData_ProprietaryData {
            get {
                return ResourceManager.GetString("Excel_PropData_ProprietaryData", resourceCulture);
            }
        }

        internal static string Excel_RefEdit_ReturnToFormButtonTooltip {
            get {
                return ResourceManager.GetString("Excel_RefEdit_ReturnToFormButtonTooltip", resourceCulture);
            }
        }
        
        internal static string Excel_RefEdit_SelectCellThenClickButton {
            get {
                return ResourceManager.GetString("Excel_RefEdit_SelectCellThenClickButton", resourceCulture);
            }
        }
        
        internal static string Excel_RefEdit_ToolTipForButton {
            get {
                return ResourceManager.GetString("Excel_RefEdit_ToolTipForButton", resourceCulture);
            }
        }

        internal static string Excel_Screening_AboutToOverwriteData {
            get {
                return ResourceManager.GetString("Excel_Screening_AboutToOverwriteData", resourceCulture);
            }
        }
        
        internal static string Excel_Screening_DownloadScreensTooltip {
            get {
                return ResourceManager.GetString("Excel_Screening_DownloadScreensTooltip", resourceCulture);
            }
        }
        
        internal static string Excel_Screening_EditModeCantWriteToSheet {
            get {
                return ResourceManager.GetString("Excel_Screening_EditModeCantWriteToSheet", resourceCulture);
            }
        }

        internal static string Excel_Screening_EditScreenRightClickEscaped {
            get {
                return ResourceManager.GetString("Excel_Screening_EditScreenRightClickEscaped", resourceCulture);
            }
        }
        
        internal static string Excel_Screening_EditScreenRightClickWithHotkeyEscaped {
            get {
                return ResourceManager.GetString("Excel_Screening_EditScreenRightClickWithHotkeyEscaped", resourceCulture);
            }
        }
        
        internal static string Excel_Screening_ErrorRunningScreen {
            get {
                return ResourceManager.GetString("Excel_Screening_ErrorRunningScreen", resourceCulture);
            }
        }
        
        internal static string Excel_Screening_GenericErrorMessage {
            get {
                return ResourceManager.GetString("Excel_Screening_GenericErrorMessage", resourceCulture);
            }
        }
        
        internal static string Excel_Screening_LaunchesLanbeLioScreening {
            get {
                return ResourceManager.GetString("Excel_Screening_LaunchesLanbeLioScreening", resourceCulture);
            }
        }

        internal static string Excel_Screening_Name {
            get {
                return ResourceManager.GetString("Excel_Screening_Name", resourceCulture);
            }
        }
        
        internal static string Excel_Screening_Office2003SP1Required {
            get {
                return ResourceManager.GetString("Excel_Screening_Office2003SP1Required", resourceCulture);
            }
        }
        
        internal static string Excel_Screening_OverwriteWarning {
            get {
                return ResourceManager.GetString("Excel_Screening_OverwriteWarning", resourceCulture);
            }
        }
        
        internal static string Excel_Screening_RunningScreenStatusEscaped {
            get {
                return ResourceManager.GetString("Excel_Screening_RunningScreenStatusEscaped", resourceCulture);
            }
        }
        
        internal static string Excel_Screening_ScreenUsesTooManyColumns {
            get {
                return ResourceManager.GetString("Excel_Screening_ScreenUsesTooManyColumns", resourceCulture);
            }
        }
        
        internal static string Excel_Screening_TotalResultsExceedRequested {
            get {
                return ResourceManager.GetString("Excel_Screening_TotalResultsExceedRequested", resourceCulture);
            }
        }
        
        internal static string Excel_Screening_WritingScreenResultsStatus {
            get {
                return ResourceManager.GetString("Excel_Screening_WritingScreenResultsStatus", resourceCulture);
            }
        }
        
        internal static string Excel_Screening_ZeroResults {
            get {
                return ResourceManager.GetString("Excel_Screening_ZeroResults", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_ColorPalette_InfoLabel {
            get {
                return ResourceManager.GetString("Excel_Settings_ColorPalette_InfoLabel", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_ColorPaletteHeader {
            get {
                return ResourceManager.GetString("Excel_Settings_ColorPaletteHeader", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_ColorPaletteToolTip {
            get {
                return ResourceManager.GetString("Excel_Settings_ColorPaletteToolTip", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_GeneralOfficeTemplatesBlankValueEnteredErrorLabel {
            get {
                return ResourceManager.GetString("Excel_Settings_GeneralOfficeTemplatesBlankValueEnteredErrorLabel", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_GeneralOfficeTemplatesExceededCharLimitErrorLabel {
            get {
                return ResourceManager.GetString("Excel_Settings_GeneralOfficeTemplatesExceededCharLimitErrorLabel", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_GeneralOfficeTemplatesGroupLabel {
            get {
                return ResourceManager.GetString("Excel_Settings_GeneralOfficeTemplatesGroupLabel", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_GeneralOfficeTemplatesInvalidExtensionErrorLabel {
            get {
                return ResourceManager.GetString("Excel_Settings_GeneralOfficeTemplatesInvalidExtensionErrorLabel", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_GeneralOfficeTemplatesInvalidFilePath {
            get {
                return ResourceManager.GetString("Excel_Settings_GeneralOfficeTemplatesInvalidFilePath", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_GeneralOfficeTemplatesInvalidFilePathErrorLabel {
            get {
                return ResourceManager.GetString("Excel_Settings_GeneralOfficeTemplatesInvalidFilePathErrorLabel", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_GeneralOfficeTemplatesSettingLabel {
            get {
                return ResourceManager.GetString("Excel_Settings_GeneralOfficeTemplatesSettingLabel", resourceCulture);
            }
        }

        internal static string Excel_Settings_GeneralPasteSettingsLabel {
            get {
                return ResourceManager.GetString("Excel_Settings_GeneralPasteSettingsLabel", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_HasBeenResetToDefaults {
            get {
                return ResourceManager.GetString("Excel_Settings_HasBeenResetToDefaults", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_HaveBeenResetToDefaults {
            get {
                return ResourceManager.GetString("Excel_Settings_HaveBeenResetToDefaults", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_NamedRanges {
            get {
                return ResourceManager.GetString("Excel_Settings_NamedRanges", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_NamedRanges_CleanUpLabel {
            get {
                return ResourceManager.GetString("Excel_Settings_NamedRanges_CleanUpLabel", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_NamedRanges_EnableNames {
            get {
                return ResourceManager.GetString("Excel_Settings_NamedRanges_EnableNames", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_NamedRanges_Info {
            get {
                return ResourceManager.GetString("Excel_Settings_NamedRanges_Info", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_NamedRanges_RemindBeforeClose {
            get {
                return ResourceManager.GetString("Excel_Settings_NamedRanges_RemindBeforeClose", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_NamedRangesHelpInfo {
            get {
                return ResourceManager.GetString("Excel_Settings_NamedRangesHelpInfo", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_PresCenterNames {
            get {
                return ResourceManager.GetString("Excel_Settings_PresCenterNames", resourceCulture);
            }
        }

        internal static string Excel_Settings_RequestingDataFromTheServerLabel {
            get {
                return ResourceManager.GetString("Excel_Settings_RequestingDataFromTheServerLabel", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_ResetDefaultsPrompt {
            get {
                return ResourceManager.GetString("Excel_Settings_ResetDefaultsPrompt", resourceCulture);
            }
        }
        
        internal static string Excel_Settings_ResetDefaultsToolTip {
            get {
                return ResourceManager.GetString("Excel_Settings_ResetDefaultsToolTip", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKey_DisableUndoCheckBox {
            get {
                return ResourceManager.GetString("Excel_ShortCutKey_DisableUndoCheckBox", resourceCulture);
            }
        }
        
        internal static string Excel_ShortcutKeys_Add {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_Add", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_AddCustomKey {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_AddCustomKey", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_AddMacroErrorWhileLoadingMacro {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_AddMacroErrorWhileLoadingMacro", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_AddMacroFileAlreadyUsed {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_AddMacroFileAlreadyUsed", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_AddMacroFileDoesNotContainAnyMacro {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_AddMacroFileDoesNotContainAnyMacro", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_AddMacroNoMacros {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_AddMacroNoMacros", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_AddRibbonKey {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_AddRibbonKey", resourceCulture);
            }
        }
        
        internal static string Excel_ShortcutKeys_AdjustColumnInputScenario {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_AdjustColumnInputScenario", resourceCulture);
            }
        }
        
        internal static string Excel_ShortcutKeys_AdjustColumnsHeader {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_AdjustColumnsHeader", resourceCulture);
            }
        }
        
        internal static string Excel_ShortcutKeys_AdjustFormulaReferenceInvalidSelection {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_AdjustFormulaReferenceInvalidSelection", resourceCulture);
            }
        }
        
        internal static string Excel_ShortcutKeys_AdjustRowColumnInvalidSelection {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_AdjustRowColumnInvalidSelection", resourceCulture);
            }
        }
        
        internal static string Excel_ShortcutKeys_AdjustRowColumnSelectionOverLap {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_AdjustRowColumnSelectionOverLap", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_AdjustRowColumnSheetProtectedWithNoOptions {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_AdjustRowColumnSheetProtectedWithNoOptions", resourceCulture);
            }
        }
        
        internal static string Excel_ShortcutKeys_AdjustRowColumnValidateHidden {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_AdjustRowColumnValidateHidden", resourceCulture);
            }
        }
        
        internal static string Excel_ShortcutKeys_AdjustRowColumnWarning {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_AdjustRowColumnWarning", resourceCulture);
            }
        }
        
        internal static string Excel_ShortcutKeys_AdjustRowsHeader {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_AdjustRowsHeader", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_ApplyButtonText {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_ApplyButtonText", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_ApplyFilterButton {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_ApplyFilterButton", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_ApplyPaintBrushInvalidSelection {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_ApplyPaintBrushInvalidSelection", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_AtLeastOneKeyComboAvailable {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_AtLeastOneKeyComboAvailable", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_AutoColorProtectedSheet {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_AutoColorProtectedSheet", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_AutomaticRetrieveCIQData {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_AutomaticRetrieveCIQData", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_AvailableKeys {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_AvailableKeys", resourceCulture);
            }
        }
        
        internal static string Excel_ShortcutKeys_BlockingModeWarning {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_BlockingModeWarning", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_BrowseButtonText {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_BrowseButtonText", resourceCulture);
            }
        }
        
        internal static string Excel_ShortcutKeys_CancelButtonText {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_CancelButtonText", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_CancelCommandDeletion {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_CancelCommandDeletion", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_CancelConflict {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_CancelConflict", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_CannotChangePartofanArray {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_CannotChangePartofanArray", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_CannotPasteRowToColumnPropertiesWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_CannotPasteRowToColumnPropertiesWarning", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_CannotShiftNonBlankCells {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_CannotShiftNonBlankCells", resourceCulture);
            }
        }
        
        internal static string Excel_ShortcutKeys_CanNotShiftObjectsOffSheetWarning {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_CanNotShiftObjectsOffSheetWarning", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_CantChangeXMLMapping {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_CantChangeXMLMapping", resourceCulture);
            }
        }
        
        internal static string Excel_ShortcutKeys_CapturePaintBrushInvalidSelection {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_CapturePaintBrushInvalidSelection", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_CapturePaintBrushNonRangeSelection {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_CapturePaintBrushNonRangeSelection", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_CapturePaintBrushStyleCaptured {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_CapturePaintBrushStyleCaptured", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_ChooseOfficeControlLabel {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_ChooseOfficeControlLabel", resourceCulture);
            }
        }
        
        internal static string Excel_Shortcutkeys_CleanUpCustomStylesStepOne {
            get {
                return ResourceManager.GetString("Excel_Shortcutkeys_CleanUpCustomStylesStepOne", resourceCulture);
            }
        }
        
        internal static string Excel_Shortcutkeys_CleanUpCustomStylesStepTwo {
            get {
                return ResourceManager.GetString("Excel_Shortcutkeys_CleanUpCustomStylesStepTwo", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_CleanUpInvalidNamedRangesIncludingHiddenNameRange {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_CleanUpInvalidNamedRangesIncludingHiddenNameRange", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_CleanUpNamedRangesAnyUnusedValidIncludingHiddenNamedRangeExist {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_CleanUpNamedRangesAnyUnusedValidIncludingHiddenNamedRangeExist", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_CleanUpNamedRangesAnyUnusedValidNamedRangeExist {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_CleanUpNamedRangesAnyUnusedValidNamedRangeExist", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_CleanUpNamedRangesAtleastOneInvalidNamedRangeExist {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_CleanUpNamedRangesAtleastOneInvalidNamedRangeExist", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_CleanUpNamedRangesAutoGeneratedNames {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_CleanUpNamedRangesAutoGeneratedNames", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_CleanUpNamedRangesCancelled {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_CleanUpNamedRangesCancelled", resourceCulture);
            }
        }
    }
}
