namespace LanbeLio.Client {
    internal partial class Strings {
        
        internal static string General_Validation_XXXNotFoundMessage {
            get {
                return ResourceManager.GetString("General_Validation_XXXNotFoundMessage", resourceCulture);
            }
        }
        
        internal static string Office_Automation_ActionCanceled {
            get {
                return ResourceManager.GetString("Office_Automation_ActionCanceled", resourceCulture);
            }
        }
        
        internal static string Office_Charting_CantAddSecondaryAxis {
            get {
                return ResourceManager.GetString("Office_Charting_CantAddSecondaryAxis", resourceCulture);
            }
        }
        
        internal static string Office_Charting_ChartingUnable {
            get {
                return ResourceManager.GetString("Office_Charting_ChartingUnable", resourceCulture);
            }
        }
        
        internal static string Office_Charting_Data_Cant_Add_To_Stock {
            get {
                return ResourceManager.GetString("Office_Charting_Data_Cant_Add_To_Stock", resourceCulture);
            }
        }
        
        internal static string Office_Charting_Data_Cant_Be_Inserted {
            get {
                return ResourceManager.GetString("Office_Charting_Data_Cant_Be_Inserted", resourceCulture);
            }
        }
        
        internal static string Office_Charting_DataPointsHaveBeenJoined {
            get {
                return ResourceManager.GetString("Office_Charting_DataPointsHaveBeenJoined", resourceCulture);
            }
        }
        
        internal static string Office_Charting_Date_Already_Plotted {
            get {
                return ResourceManager.GetString("Office_Charting_Date_Already_Plotted", resourceCulture);
            }
        }
        
        internal static string Office_Charting_Enter_Valid_Date {
            get {
                return ResourceManager.GetString("Office_Charting_Enter_Valid_Date", resourceCulture);
            }
        }
        
        internal static string Office_Charting_MetricLookupDisabled {
            get {
                return ResourceManager.GetString("Office_Charting_MetricLookupDisabled", resourceCulture);
            }
        }
        
        internal static string Office_Charting_MetricSearchNoResult {
            get {
                return ResourceManager.GetString("Office_Charting_MetricSearchNoResult", resourceCulture);
            }
        }
        
        internal static string Office_Charting_MetricSearchReachEnd {
            get {
                return ResourceManager.GetString("Office_Charting_MetricSearchReachEnd", resourceCulture);
            }
        }
        
        internal static string Office_Charting_MetricTree {
            get {
                return ResourceManager.GetString("Office_Charting_MetricTree", resourceCulture);
            }
        }
        
        internal static string Office_Charting_MultipleEntitiesNotAllowed {
            get {
                return ResourceManager.GetString("Office_Charting_MultipleEntitiesNotAllowed", resourceCulture);
            }
        }
        
        internal static string Office_Charting_Remove_Data {
            get {
                return ResourceManager.GetString("Office_Charting_Remove_Data", resourceCulture);
            }
        }
        
        internal static string Office_Charting_RemovedCDS {
            get {
                return ResourceManager.GetString("Office_Charting_RemovedCDS", resourceCulture);
            }
        }
        
        internal static string Office_Charting_RemovedCommodities {
            get {
                return ResourceManager.GetString("Office_Charting_RemovedCommodities", resourceCulture);
            }
        }
        
        internal static string Office_Charting_RemovedExchangeRates {
            get {
                return ResourceManager.GetString("Office_Charting_RemovedExchangeRates", resourceCulture);
            }
        }
        
        internal static string Office_Charting_RemovedFixedIncomeSecurities {
            get {
                return ResourceManager.GetString("Office_Charting_RemovedFixedIncomeSecurities", resourceCulture);
            }
        }
        
        internal static string Office_Charting_RemovedMarketIndex {
            get {
                return ResourceManager.GetString("Office_Charting_RemovedMarketIndex", resourceCulture);
            }
        }
        
        internal static string Office_Charting_RemovedProfessionals {
            get {
                return ResourceManager.GetString("Office_Charting_RemovedProfessionals", resourceCulture);
            }
        }
        
        internal static string Office_Charting_Should_Have_One_Series {
            get {
                return ResourceManager.GetString("Office_Charting_Should_Have_One_Series", resourceCulture);
            }
        }
        
        internal static string Office_Charting_Undo_UserChange {
            get {
                return ResourceManager.GetString("Office_Charting_Undo_UserChange", resourceCulture);
            }
        }
        
        internal static string Office_CheckForUpdatesErrorToast {
            get {
                return ResourceManager.GetString("Office_CheckForUpdatesErrorToast", resourceCulture);
            }
        }
        
        internal static string Office_Linking_Button_CopyWithLinkNormalCaption {
            get {
                return ResourceManager.GetString("Office_Linking_Button_CopyWithLinkNormalCaption", resourceCulture);
            }
        }
        
        internal static string Office_Linking_Button_CopyWithLinkShortcutCaption {
            get {
                return ResourceManager.GetString("Office_Linking_Button_CopyWithLinkShortcutCaption", resourceCulture);
            }
        }
        
        internal static string Office_Linking_ChangeLinkFormTitle {
            get {
                return ResourceManager.GetString("Office_Linking_ChangeLinkFormTitle", resourceCulture);
            }
        }
        
        internal static string Office_Linking_NoCopiedLinks {
            get {
                return ResourceManager.GetString("Office_Linking_NoCopiedLinks", resourceCulture);
            }
        }
        
        internal static string Office_Linking_SetScenarioFormTitle {
            get {
                return ResourceManager.GetString("Office_Linking_SetScenarioFormTitle", resourceCulture);
            }
        }
        
        internal static string Office_Linking_UpgradeFormTitle {
            get {
                return ResourceManager.GetString("Office_Linking_UpgradeFormTitle", resourceCulture);
            }
        }
        
        internal static string Office_NewVersionDetection_FormTitle {
            get {
                return ResourceManager.GetString("Office_NewVersionDetection_FormTitle", resourceCulture);
            }
        }
        
        internal static string Office_NewVersionDetection_NewVersionsFoundTitle {
            get {
                return ResourceManager.GetString("Office_NewVersionDetection_NewVersionsFoundTitle", resourceCulture);
            }
        }
        
        internal static string Office_Paste_CannotPasteAsDestinationType {
            get {
                return ResourceManager.GetString("Office_Paste_CannotPasteAsDestinationType", resourceCulture);
            }
        }
        
        internal static string Office_Paste_NoLinksToPaste {
            get {
                return ResourceManager.GetString("Office_Paste_NoLinksToPaste", resourceCulture);
            }
        }
        
        internal static string Office_Paste_SelectAnotherPasteOption {
            get {
                return ResourceManager.GetString("Office_Paste_SelectAnotherPasteOption", resourceCulture);
            }
        }
        
        internal static string Office_Paste_SomeLinksNotPasted {
            get {
                return ResourceManager.GetString("Office_Paste_SomeLinksNotPasted", resourceCulture);
            }
        }
        
        internal static string Office_PasteWithLink_NoSharedMemory {
            get {
                return ResourceManager.GetString("Office_PasteWithLink_NoSharedMemory", resourceCulture);
            }
        }
        
        internal static string Office_PresLinkSettings_LoginToRequestSettings {
            get {
                return ResourceManager.GetString("Office_PresLinkSettings_LoginToRequestSettings", resourceCulture);
            }
        }
        
        internal static string Office_PresLinkSettings_NewPathDetected {
            get {
                return ResourceManager.GetString("Office_PresLinkSettings_NewPathDetected", resourceCulture);
            }
        }
        
        internal static string Office_PresLinkSettings_NoPublishedSettingsAvailable {
            get {
                return ResourceManager.GetString("Office_PresLinkSettings_NoPublishedSettingsAvailable", resourceCulture);
            }
        }
        
        internal static string Office_Readiness_Dialog_Box {
            get {
                return ResourceManager.GetString("Office_Readiness_Dialog_Box", resourceCulture);
            }
        }
        
        internal static string Office_Readiness_Error_Edit_Mode {
            get {
                return ResourceManager.GetString("Office_Readiness_Error_Edit_Mode", resourceCulture);
            }
        }
        
        internal static string Office_Readiness_Error_Grouped_Sheets {
            get {
                return ResourceManager.GetString("Office_Readiness_Error_Grouped_Sheets", resourceCulture);
            }
        }
        
        internal static string Office_Readiness_Error_Protected_View {
            get {
                return ResourceManager.GetString("Office_Readiness_Error_Protected_View", resourceCulture);
            }
        }
        
        internal static string Office_Readiness_Excel_File_Menu_Window {
            get {
                return ResourceManager.GetString("Office_Readiness_Excel_File_Menu_Window", resourceCulture);
            }
        }
        
        internal static string Office_Readiness_Print_Preview_Mode {
            get {
                return ResourceManager.GetString("Office_Readiness_Print_Preview_Mode", resourceCulture);
            }
        }
        
        internal static string Office_Settings_TemplatePathInvalidErrorLabel {
            get {
                return ResourceManager.GetString("Office_Settings_TemplatePathInvalidErrorLabel", resourceCulture);
            }
        }
        
        internal static string Office_Templates_TemplateFileDoesNotExistsToast {
            get {
                return ResourceManager.GetString("Office_Templates_TemplateFileDoesNotExistsToast", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Appendix_AppendixStartMarkerDefaultText {
            get {
                return ResourceManager.GetString("PowerPoint_Appendix_AppendixStartMarkerDefaultText", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Appendix_CannotAddSectionBreakToAppendix {
            get {
                return ResourceManager.GetString("PowerPoint_Appendix_CannotAddSectionBreakToAppendix", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Appendix_DefaultTitle {
            get {
                return ResourceManager.GetString("PowerPoint_Appendix_DefaultTitle", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Appendix_MoveAppendixStart {
            get {
                return ResourceManager.GetString("PowerPoint_Appendix_MoveAppendixStart", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Appendix_NoStartOnTOCorAppendixSlide {
            get {
                return ResourceManager.GetString("PowerPoint_Appendix_NoStartOnTOCorAppendixSlide", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Appendix_SettingsWindowTitle {
            get {
                return ResourceManager.GetString("PowerPoint_Appendix_SettingsWindowTitle", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Automation_AppDidntRespond {
            get {
                return ResourceManager.GetString("PowerPoint_Automation_AppDidntRespond", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Automation_AppDidntRespondFormTitle {
            get {
                return ResourceManager.GetString("PowerPoint_Automation_AppDidntRespondFormTitle", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_AddMultSlideToContentLibraryValidation {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_AddMultSlideToContentLibraryValidation", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_AddShapesToFavWhenNoShapesSelected {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_AddShapesToFavWhenNoShapesSelected", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_AddSlideToFavWhenNoSlideSelected {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_AddSlideToFavWhenNoSlideSelected", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_DataGridViewTagsHeader {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_DataGridViewTagsHeader", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_ErrorGettingInstallationDirectory {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_ErrorGettingInstallationDirectory", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_Inserting {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_Inserting", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_labelTagsDescription {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_labelTagsDescription", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_NoRefreshes_Available {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_NoRefreshes_Available", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_NoSearchResults {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_NoSearchResults", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_NoSearchTextWarning {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_NoSearchTextWarning", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_NoShapesOnSelectedSlide {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_NoShapesOnSelectedSlide", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_PleaseOpenAPresentation {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_PleaseOpenAPresentation", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_ThereAreNoSlides {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_ThereAreNoSlides", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_Title {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_Title", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ContentLibrary_ToToSource_NoLongerExists {
            get {
                return ResourceManager.GetString("PowerPoint_ContentLibrary_ToToSource_NoLongerExists", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Copy_CopyTOCWarning {
            get {
                return ResourceManager.GetString("PowerPoint_Copy_CopyTOCWarning", resourceCulture);
            }
        }
        
        internal static string PowerPoint_CopyPasteShape_InvalidPaste {
            get {
                return ResourceManager.GetString("PowerPoint_CopyPasteShape_InvalidPaste", resourceCulture);
            }
        }
        
        internal static string PowerPoint_CopyPasteShape_InvalidSelection {
            get {
                return ResourceManager.GetString("PowerPoint_CopyPasteShape_InvalidSelection", resourceCulture);
            }
        }
        
        internal static string PowerPoint_CopyPasteShape_NoCopiedShapeProperties {
            get {
                return ResourceManager.GetString("PowerPoint_CopyPasteShape_NoCopiedShapeProperties", resourceCulture);
            }
        }
        
        internal static string PowerPoint_CopyPasteShape_OperationFailed {
            get {
                return ResourceManager.GetString("PowerPoint_CopyPasteShape_OperationFailed", resourceCulture);
            }
        }
        
        internal static string PowerPoint_General_AboutFormTitleEscaped {
            get {
                return ResourceManager.GetString("PowerPoint_General_AboutFormTitleEscaped", resourceCulture);
            }
        }
        
        internal static string PowerPoint_General_AddinDescription {
            get {
                return ResourceManager.GetString("PowerPoint_General_AddinDescription", resourceCulture);
            }
        }
        
        internal static string PowerPoint_General_CannotDoThisInXXXView {
            get {
                return ResourceManager.GetString("PowerPoint_General_CannotDoThisInXXXView", resourceCulture);
            }
        }
        
        internal static string PowerPoint_General_IsInReadOnly {
            get {
                return ResourceManager.GetString("PowerPoint_General_IsInReadOnly", resourceCulture);
            }
        }
        
        internal static string PowerPoint_General_PleaseOpenPresentationFirst {
            get {
                return ResourceManager.GetString("PowerPoint_General_PleaseOpenPresentationFirst", resourceCulture);
            }
        }
        
        internal static string PowerPoint_General_PleaseSelectSlide {
            get {
                return ResourceManager.GetString("PowerPoint_General_PleaseSelectSlide", resourceCulture);
            }
        }
        
        internal static string PowerPoint_General_PluginName {
            get {
                return ResourceManager.GetString("PowerPoint_General_PluginName", resourceCulture);
            }
        }
        
        internal static string PowerPoint_General_PowerPointPlugin {
            get {
                return ResourceManager.GetString("PowerPoint_General_PowerPointPlugin", resourceCulture);
            }
        }
        
        internal static string PowerPoint_General_PresentationOpenFail {
            get {
                return ResourceManager.GetString("PowerPoint_General_PresentationOpenFail", resourceCulture);
            }
        }
        
        internal static string PowerPoint_GoToSource_PasswordProtected {
            get {
                return ResourceManager.GetString("PowerPoint_GoToSource_PasswordProtected", resourceCulture);
            }
        }
        
        internal static string PowerPoint_GoToSource_SlideHidden {
            get {
                return ResourceManager.GetString("PowerPoint_GoToSource_SlideHidden", resourceCulture);
            }
        }
        
        internal static string PowerPoint_GoToSource_SlideShowInProgress {
            get {
                return ResourceManager.GetString("PowerPoint_GoToSource_SlideShowInProgress", resourceCulture);
            }
        }
        
        internal static string PowerPoint_GoToSource_TableCorruptedNotShowAgain {
            get {
                return ResourceManager.GetString("PowerPoint_GoToSource_TableCorruptedNotShowAgain", resourceCulture);
            }
        }
        
        internal static string PowerPoint_GoToSource_TableIsCorrupted {
            get {
                return ResourceManager.GetString("PowerPoint_GoToSource_TableIsCorrupted", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ImageLibrary_Title {
            get {
                return ResourceManager.GetString("PowerPoint_ImageLibrary_Title", resourceCulture);
            }
        }
        
        internal static string PowerPoint_InlineText_InvalidShapeForPaste {
            get {
                return ResourceManager.GetString("PowerPoint_InlineText_InvalidShapeForPaste", resourceCulture);
            }
        }
        
        internal static string PowerPoint_InsertPptPlaceholder_NoPptApplication {
            get {
                return ResourceManager.GetString("PowerPoint_InsertPptPlaceholder_NoPptApplication", resourceCulture);
            }
        }
        
        internal static string PowerPoint_InsertPptPlaceholder_NoSelection {
            get {
                return ResourceManager.GetString("PowerPoint_InsertPptPlaceholder_NoSelection", resourceCulture);
            }
        }
        
        internal static string PowerPoint_LIM_AlreadyOpen {
            get {
                return ResourceManager.GetString("PowerPoint_LIM_AlreadyOpen", resourceCulture);
            }
        }
        
        internal static string PowerPoint_LinkedItemManager_DisplayBy {
            get {
                return ResourceManager.GetString("PowerPoint_LinkedItemManager_DisplayBy", resourceCulture);
            }
        }
        
        internal static string PowerPoint_LinkedItemManager_ItemHeader {
            get {
                return ResourceManager.GetString("PowerPoint_LinkedItemManager_ItemHeader", resourceCulture);
            }
        }
        
        internal static string PowerPoint_LinkedItemManager_ObjectsRemoved {
            get {
                return ResourceManager.GetString("PowerPoint_LinkedItemManager_ObjectsRemoved", resourceCulture);
            }
        }
        
        internal static string PowerPoint_LinkedItemManager_OnlyShowBrokenLinks {
            get {
                return ResourceManager.GetString("PowerPoint_LinkedItemManager_OnlyShowBrokenLinks", resourceCulture);
            }
        }
        
        internal static string PowerPoint_LinkedItemManager_UpdateCompletedWithError {
            get {
                return ResourceManager.GetString("PowerPoint_LinkedItemManager_UpdateCompletedWithError", resourceCulture);
            }
        }
        
        internal static string PowerPoint_LinkedItemManager_UpdateCompletedWithErrors {
            get {
                return ResourceManager.GetString("PowerPoint_LinkedItemManager_UpdateCompletedWithErrors", resourceCulture);
            }
        }
        
        internal static string PowerPoint_LinkedItemManager_UpdateStartingMsg {
            get {
                return ResourceManager.GetString("PowerPoint_LinkedItemManager_UpdateStartingMsg", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Login_FailureEscaped {
            get {
                return ResourceManager.GetString("PowerPoint_Login_FailureEscaped", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Paste_CannotPasteChartAsChart {
            get {
                return ResourceManager.GetString("PowerPoint_Paste_CannotPasteChartAsChart", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Paste_NoSlideAvailable {
            get {
                return ResourceManager.GetString("PowerPoint_Paste_NoSlideAvailable", resourceCulture);
            }
        }
        
        internal static string PowerPoint_PasteIntoTable_TableIsLinked {
            get {
                return ResourceManager.GetString("PowerPoint_PasteIntoTable_TableIsLinked", resourceCulture);
            }
        }
        
        internal static string PowerPoint_PasteIntoTable_TableIsLinkedAsShape {
            get {
                return ResourceManager.GetString("PowerPoint_PasteIntoTable_TableIsLinkedAsShape", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Picture_CannotSelectObject {
            get {
                return ResourceManager.GetString("PowerPoint_Picture_CannotSelectObject", resourceCulture);
            }
        }
        
        internal static string PowerPoint_PresLinkSettings_NewVersions {
            get {
                return ResourceManager.GetString("PowerPoint_PresLinkSettings_NewVersions", resourceCulture);
            }
        }
        
        internal static string PowerPoint_SectionBreakManager_DeleteColumnHeader {
            get {
                return ResourceManager.GetString("PowerPoint_SectionBreakManager_DeleteColumnHeader", resourceCulture);
            }
        }
        
        internal static string PowerPoint_SectionBreakManager_DeleteConfirmation {
            get {
                return ResourceManager.GetString("PowerPoint_SectionBreakManager_DeleteConfirmation", resourceCulture);
            }
        }
        
        internal static string PowerPoint_SectionBreakManager_SectionNameColumnHeader {
            get {
                return ResourceManager.GetString("PowerPoint_SectionBreakManager_SectionNameColumnHeader", resourceCulture);
            }
        }
        
        internal static string PowerPoint_SectionBreakManager_SlideColumnHeader {
            get {
                return ResourceManager.GetString("PowerPoint_SectionBreakManager_SlideColumnHeader", resourceCulture);
            }
        }
        
        internal static string PowerPoint_SectionBreakManager_SlideDeleted {
            get {
                return ResourceManager.GetString("PowerPoint_SectionBreakManager_SlideDeleted", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_AlreadyOpen {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_AlreadyOpen", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_CountInNumberingCheckBox {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_CountInNumberingCheckBox", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_DisplayNumberCheckBox {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_DisplayNumberCheckBox", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_DisplaySectionNumberCheckBox {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_DisplaySectionNumberCheckBox", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_ResetDefaultsToolTip {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_ResetDefaultsToolTip", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_SectionCoverSlides_Title {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_SectionCoverSlides_Title", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_SectionCoverSlidesHelpIconTooltip {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_SectionCoverSlidesHelpIconTooltip", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_SQLSettingsWarningLabel {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_SQLSettingsWarningLabel", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_TOCHelpIconTooltip {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_TOCHelpIconTooltip", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_TOCLayoutLabel {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_TOCLayoutLabel", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_TOCListStyleLabel {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_TOCListStyleLabel", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_TOCOverviewSlidePositionLabel {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_TOCOverviewSlidePositionLabel", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_TOCPageNumberingDisplayLabel {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_TOCPageNumberingDisplayLabel", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_TOCPageNumberingLabel {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_TOCPageNumberingLabel", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_TOCPositionLabel {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_TOCPositionLabel", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_TOCStartPageNumbersLabel {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_TOCStartPageNumbersLabel", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_TOCStyleFullDisplayLabel {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_TOCStyleFullDisplayLabel", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_TOCStyleOptionsLabel {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_TOCStyleOptionsLabel", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_TOCStylePartialDisplayLabel {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_TOCStylePartialDisplayLabel", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_TOCTitleLabel {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_TOCTitleLabel", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Settings_TOCUseLeaderDotsLabel {
            get {
                return ResourceManager.GetString("PowerPoint_Settings_TOCUseLeaderDotsLabel", resourceCulture);
            }
        }
        
        internal static string PowerPoint_Shape_CannotSelectObject {
            get {
                return ResourceManager.GetString("PowerPoint_Shape_CannotSelectObject", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ShortCutKeys_ChooseOfficeControlLabel {
            get {
                return ResourceManager.GetString("PowerPoint_ShortCutKeys_ChooseOfficeControlLabel", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ShortCutKeys_ConflictKeyComboCanNotBeReassigned {
            get {
                return ResourceManager.GetString("PowerPoint_ShortCutKeys_ConflictKeyComboCanNotBeReassigned", resourceCulture);
            }
        }
        
        internal static string PowerPoint_ShortCutKeys_ResetDefaultsPrompt {
            get {
                return ResourceManager.GetString("PowerPoint_ShortCutKeys_ResetDefaultsPrompt", resourceCulture);
            }
        }
        
        internal static string PowerPoint_SlideLibrary_Library {
            get {
                return ResourceManager.GetString("PowerPoint_SlideLibrary_Library", resourceCulture);
            }
        }
        
        internal static string PowerPoint_SlideLibrary_Title {
            get {
                return ResourceManager.GetString("PowerPoint_SlideLibrary_Title", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_CantMakeTOCSlideSectionBreakWarning {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_CantMakeTOCSlideSectionBreakWarning", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_DefaultSectionBreakText {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_DefaultSectionBreakText", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_DefaultTitle {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_DefaultTitle", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_DeleteSectionBreakColumnToolTip {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_DeleteSectionBreakColumnToolTip", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_ErrorColumnText {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_ErrorColumnText", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_IndexingStyleAlphabetic {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_IndexingStyleAlphabetic", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_IndexingStyleArabic {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_IndexingStyleArabic", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_IndexingStyleRomanNumeral {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_IndexingStyleRomanNumeral", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_LayoutOneColumnFitToPage {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_LayoutOneColumnFitToPage", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_LayoutOneColumnMultiPage {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_LayoutOneColumnMultiPage", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_NoSectionsDefinedWarning {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_NoSectionsDefinedWarning", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_NoSectionsEnabledWarning {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_NoSectionsEnabledWarning", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_NoSlidesForSectionBreakInsertWarning {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_NoSlidesForSectionBreakInsertWarning", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_OneSectionBreakPerSlideWarning {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_OneSectionBreakPerSlideWarning", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_PageNumberEntireRange {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_PageNumberEntireRange", resourceCulture);
            }
        }
        
        internal static string PowerPoint_TableOfContents_PageNumberStartNumber {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_PageNumberStartNumber", resourceCulture);
            }
        }
    }
}
