namespace LanbeLio.Client {
    internal partial class Strings {

        internal static string Excel_ShortCutKeys_NotSelectedRangeWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_NotSelectedRangeWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortcutKeys_NoWorkbookOpen {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_NoWorkbookOpen", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_OkButtonText {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_OkButtonText", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_OpenExcelFileWithMacroDialogAllExcelAddinFilesFilter {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_OpenExcelFileWithMacroDialogAllExcelAddinFilesFilter", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_OpenExcelFileWithMacroDialogExcel972003AddinFilter {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_OpenExcelFileWithMacroDialogExcel972003AddinFilter", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_OpenExcelFileWithMacroDialogExcelAddinFilter {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_OpenExcelFileWithMacroDialogExcelAddinFilter", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_OpenExcelFileWithMacrosDialogTitle {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_OpenExcelFileWithMacrosDialogTitle", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_PaintBrushCycleNonCellSelectionWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_PaintBrushCycleNonCellSelectionWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_PaintBrushCycleNonContiguousRangeWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_PaintBrushCycleNonContiguousRangeWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_PaintBrushCycleNonRangeSelectionWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_PaintBrushCycleNonRangeSelectionWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_PasteContiguousRangePropertiesToEntireWorksheet {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_PasteContiguousRangePropertiesToEntireWorksheet", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_PasteEntireRowColumnPropertiesToContiguousRange {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_PasteEntireRowColumnPropertiesToContiguousRange", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_PasteEntireWorksheetPropertiesToContiguousRange {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_PasteEntireWorksheetPropertiesToContiguousRange", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_PasteRangeOverlapped {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_PasteRangeOverlapped", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_PasteRowColumnProperties {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_PasteRowColumnProperties", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_PasteToTheEdgeCellWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_PasteToTheEdgeCellWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_PathCannotBeEmpty {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_PathCannotBeEmpty", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_PleaseChooseACommand {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_PleaseChooseACommand", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_PleaseSelectRangeOnCopyPastePropertiesWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_PleaseSelectRangeOnCopyPastePropertiesWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_PressKeyCombinationToEdit {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_PressKeyCombinationToEdit", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_PrivateMacro {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_PrivateMacro", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_RangeIsPartOfArrayFormulaWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_RangeIsPartOfArrayFormulaWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_RangeIsPartOfMergeAreaWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_RangeIsPartOfMergeAreaWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_RangeRequiresFormulaReferencesWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_RangeRequiresFormulaReferencesWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_ResetAutoColor {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_ResetAutoColor", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_ResetDefaults {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_ResetDefaults", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_ResetDefaultsButtonText {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_ResetDefaultsButtonText", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_ResetDefaultsPrompt {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_ResetDefaultsPrompt", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_ResetFilterButton {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_ResetFilterButton", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_RibbonSortRangeInvalid {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_RibbonSortRangeInvalid", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_Row {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_Row", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_RunCommandOnProtectedSheetWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_RunCommandOnProtectedSheetWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_RunQuickKeyOnMELMEFENChartWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_RunQuickKeyOnMELMEFENChartWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_RunQuickKeyOnNonRangeObjectsWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_RunQuickKeyOnNonRangeObjectsWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_RunQuickKeyOnProtectedSheetWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_RunQuickKeyOnProtectedSheetWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SaveButtonText {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SaveButtonText", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SaveConflict {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SaveConflict", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SaveCycleStyleButtonCaption {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SaveCycleStyleButtonCaption", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SelectExcelFileWithMacro {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SelectExcelFileWithMacro", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SelectFilterLabel {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SelectFilterLabel", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SelectionWithMergedCellsWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SelectionWithMergedCellsWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SelectMacro {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SelectMacro", resourceCulture);
            }
        }

        internal static string Excel_ShortcutKeys_SettignsAutoColorExceptionDates {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_SettignsAutoColorExceptionDates", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_Settings_General_Value_Must_Be_Between {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_Settings_General_Value_Must_Be_Between", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_Settings_General_Value_Must_Be_Integer {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_Settings_General_Value_Must_Be_Integer", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_Settings_General_Value_Must_Be_IntegerNumber_Between {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_Settings_General_Value_Must_Be_IntegerNumber_Between", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_Settings_General_Value_Must_Be_Number {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_Settings_General_Value_Must_Be_Number", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsAutoColorExceptionDatesTooltip {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsAutoColorExceptionDatesTooltip", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsAutoColorExceptionText {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsAutoColorExceptionText", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsAutoColorExceptionTextTooltip {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsAutoColorExceptionTextTooltip", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorByteValueValidationMess1 {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorByteValueValidationMess1", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorByteValueValidationMess2 {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorByteValueValidationMess2", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorHexValueValidationMess1 {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorHexValueValidationMess1", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorHexValueValidationMess2 {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorHexValueValidationMess2", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorPickerAutomaticColor {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorPickerAutomaticColor", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorPickerBackToStandardColors {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorPickerBackToStandardColors", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorPickerIgnoreSelection {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorPickerIgnoreSelection", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorPickerMoreColors {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorPickerMoreColors", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorPickerNoFillColor {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorPickerNoFillColor", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorPickerRecentColors {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorPickerRecentColors", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorPickerSkip {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorPickerSkip", resourceCulture);
            }
        }

        internal static string Excel_ShortcutKeys_SettingsColorPickerStandardColors {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_SettingsColorPickerStandardColors", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorPickerThemeColors {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorPickerThemeColors", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorPickerThemeTintDarker {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorPickerThemeTintDarker", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorPickerThemeTintLighter {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorPickerThemeTintLighter", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsColorPickerUseThisColor {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsColorPickerUseThisColor", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsDataWasChangedExternallyCaption {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsDataWasChangedExternallyCaption", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsDataWasChangedExternallyMessage {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsDataWasChangedExternallyMessage", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsExportToWorksheetWarning {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsExportToWorksheetWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SettingsWereChangedExternally {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SettingsWereChangedExternally", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_SheetProtectedCanNotDeleteRowColumn {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_SheetProtectedCanNotDeleteRowColumn", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_ShowMarkers {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_ShowMarkers", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_TheFormulaContainsError {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_TheFormulaContainsError", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_ThisCommandIsAlreadyAssociated {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_ThisCommandIsAlreadyAssociated", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_TooManyCustomStyles {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_TooManyCustomStyles", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_Trace_ExternalRef {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_Trace_ExternalRef", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_TraceDependents_NoRefs {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_TraceDependents_NoRefs", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_TracePrecedents_NoRefs {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_TracePrecedents_NoRefs", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_TypeHereToFilter {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_TypeHereToFilter", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_UIElementAlreadyUsed {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_UIElementAlreadyUsed", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_UnassignButtonText1 {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_UnassignButtonText1", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_UnassignButtonText2 {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_UnassignButtonText2", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_Unassigned {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_Unassigned", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_UnassignKeyRegistration {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_UnassignKeyRegistration", resourceCulture);
            }
        }

        internal static string Excel_ShortcutKeys_UserCreatedNumberFormatsAreInUse {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_UserCreatedNumberFormatsAreInUse", resourceCulture);
            }
        }

        internal static string Excel_ShortcutKeys_UserCreatedNumberFormatsDoNotExist {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_UserCreatedNumberFormatsDoNotExist", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_ViewKeysInExcel {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_ViewKeysInExcel", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_WarnConflictKeyComboCanNotBeReassigned {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_WarnConflictKeyComboCanNotBeReassigned", resourceCulture);
            }
        }

        internal static string Excel_Shortcutkeys_WorkbookOpenWarning {
            get {
                return ResourceManager.GetString("Excel_Shortcutkeys_WorkbookOpenWarning", resourceCulture);
            }
        }
        
        internal static string Excel_ShortCutKeys_Worksheet {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_Worksheet", resourceCulture);
            }
        }

        internal static string Excel_ShortcutKeys_WorksheetGroupedWarning {
            get {
                return ResourceManager.GetString("Excel_ShortcutKeys_WorksheetGroupedWarning", resourceCulture);
            }
        }

        internal static string Excel_ShortCutKeys_YesButtonText {
            get {
                return ResourceManager.GetString("Excel_ShortCutKeys_YesButtonText", resourceCulture);
            }
        }

        internal static string Excel_Shortcuts_AdjustRowColInvalidSelection {
            get {
                return ResourceManager.GetString("Excel_Shortcuts_AdjustRowColInvalidSelection", resourceCulture);
            }
        }

        internal static string Excel_ShowMessageDialog_DeleteStyleConfirmationCaption {
            get {
                return ResourceManager.GetString("Excel_ShowMessageDialog_DeleteStyleConfirmationCaption", resourceCulture);
            }
        }

        internal static string Excel_ShowMessageDialog_DeleteStyleConfirmationMessage {
            get {
                return ResourceManager.GetString("Excel_ShowMessageDialog_DeleteStyleConfirmationMessage", resourceCulture);
            }
        }

        internal static string Excel_ShowMessageDialog_ShowNotSavedChangesMessage {
            get {
                return ResourceManager.GetString("Excel_ShowMessageDialog_ShowNotSavedChangesMessage", resourceCulture);
            }
        }

        internal static string Excel_ShowMessageDialog_ShowNotSavedMessageCaption {
            get {
                return ResourceManager.GetString("Excel_ShowMessageDialog_ShowNotSavedMessageCaption", resourceCulture);
            }
        }

        internal static string Excel_ShowToastNotification_CannotDeletePredefinedStyle {
            get {
                return ResourceManager.GetString("Excel_ShowToastNotification_CannotDeletePredefinedStyle", resourceCulture);
            }
        }

        internal static string Excel_ShowToastNotification_StyleDeleted {
            get {
                return ResourceManager.GetString("Excel_ShowToastNotification_StyleDeleted", resourceCulture);
            }
        }

        internal static string Excel_Status_ApplyingSelectionFormatting {
            get {
                return ResourceManager.GetString("Excel_Status_ApplyingSelectionFormatting", resourceCulture);
            }
        }

        internal static string Excel_Status_EditModeAddFormulasWarning {
            get {
                return ResourceManager.GetString("Excel_Status_EditModeAddFormulasWarning", resourceCulture);
            }
        }

        internal static string Excel_Status_LoadingClickThrough {
            get {
                return ResourceManager.GetString("Excel_Status_LoadingClickThrough", resourceCulture);
            }
        }

        internal static string Excel_Status_RetrievingFormulaInfo {
            get {
                return ResourceManager.GetString("Excel_Status_RetrievingFormulaInfo", resourceCulture);
            }
        }

        internal static string Excel_StyleEditor_CannotCapturePredefinedStyle {
            get {
                return ResourceManager.GetString("Excel_StyleEditor_CannotCapturePredefinedStyle", resourceCulture);
            }
        }

        internal static string Excel_StyleEditor_CannotPerformCapture {
            get {
                return ResourceManager.GetString("Excel_StyleEditor_CannotPerformCapture", resourceCulture);
            }
        }

        internal static string Excel_StyleEditor_CaptureStyle {
            get {
                return ResourceManager.GetString("Excel_StyleEditor_CaptureStyle", resourceCulture);
            }
        }

        internal static string Excel_StyleEditor_NameNeedsToBeEdit {
            get {
                return ResourceManager.GetString("Excel_StyleEditor_NameNeedsToBeEdit", resourceCulture);
            }
        }

        internal static string Excel_StyleEditor_ValidationInvalidCharacters {
            get {
                return ResourceManager.GetString("Excel_StyleEditor_ValidationInvalidCharacters", resourceCulture);
            }
        }

        internal static string Excel_StyleEditor_ValidationPleaseEnterUniqueName {
            get {
                return ResourceManager.GetString("Excel_StyleEditor_ValidationPleaseEnterUniqueName", resourceCulture);
            }
        }

        internal static string Excel_StyleEditor_ValidationStyleNameCannotBeEmpty {
            get {
                return ResourceManager.GetString("Excel_StyleEditor_ValidationStyleNameCannotBeEmpty", resourceCulture);
            }
        }

        internal static string Excel_StylesEditor_ChangesWereSaved {
            get {
                return ResourceManager.GetString("Excel_StylesEditor_ChangesWereSaved", resourceCulture);
            }
        }

        internal static string Excel_TempDownloadNotificationTitle {
            get {
                return ResourceManager.GetString("Excel_TempDownloadNotificationTitle", resourceCulture);
            }
        }

        internal static string Excel_TemplateDownloadNotification {
            get {
                return ResourceManager.GetString("Excel_TemplateDownloadNotification", resourceCulture);
            }
        }

        internal static string Excel_TemplateDownloadNotification_FirstTimeUser {
            get {
                return ResourceManager.GetString("Excel_TemplateDownloadNotification_FirstTimeUser", resourceCulture);
            }
        }

        internal static string Excel_Templates_ChooseFolderEscaped {
            get {
                return ResourceManager.GetString("Excel_Templates_ChooseFolderEscaped", resourceCulture);
            }
        }

        internal static string Excel_Templates_GetTemplatesFailed {
            get {
                return ResourceManager.GetString("Excel_Templates_GetTemplatesFailed", resourceCulture);
            }
        }

        internal static string Excel_Templates_UnableToCreateNewWorkbookToast {
            get {
                return ResourceManager.GetString("Excel_Templates_UnableToCreateNewWorkbookToast", resourceCulture);
            }
        }

        internal static string Excel_Templates_WantToMigrateTemplatesEscaped {
            get {
                return ResourceManager.GetString("Excel_Templates_WantToMigrateTemplatesEscaped", resourceCulture);
            }
        }

        internal static string Excel_TemplatesSettingsControl_InvalidDirResetToDefault {
            get {
                return ResourceManager.GetString("Excel_TemplatesSettingsControl_InvalidDirResetToDefault", resourceCulture);
            }
        }

        internal static string Excel_TemplatesSettingsControl_Title {
            get {
                return ResourceManager.GetString("Excel_TemplatesSettingsControl_Title", resourceCulture);
            }
        }

        internal static string Excel_ToastNotification_CanNotAddCapturedStyle {
            get {
                return ResourceManager.GetString("Excel_ToastNotification_CanNotAddCapturedStyle", resourceCulture);
            }
        }

        internal static string Excel_ToastNotification_CanNotGetSelection {
            get {
                return ResourceManager.GetString("Excel_ToastNotification_CanNotGetSelection", resourceCulture);
            }
        }

        internal static string Excel_ToastNotification_ChangesToCycleWereSaved {
            get {
                return ResourceManager.GetString("Excel_ToastNotification_ChangesToCycleWereSaved", resourceCulture);
            }
        }

        internal static string Excel_ToastNotification_LeaveEditModeBeforeCapturingAStyle {
            get {
                return ResourceManager.GetString("Excel_ToastNotification_LeaveEditModeBeforeCapturingAStyle", resourceCulture);
            }
        }

        internal static string Excel_ToastNotification_LeaveEditModeBeforeStylePreview {
            get {
                return ResourceManager.GetString("Excel_ToastNotification_LeaveEditModeBeforeStylePreview", resourceCulture);
            }
        }

        internal static string Excel_ToastNotification_StyleCaptureFailed {
            get {
                return ResourceManager.GetString("Excel_ToastNotification_StyleCaptureFailed", resourceCulture);
            }
        }

        internal static string Excel_ToastNotification_StyleCaptureSuccessfull {
            get {
                return ResourceManager.GetString("Excel_ToastNotification_StyleCaptureSuccessfull", resourceCulture);
            }
        }

        internal static string Excel_ToastNotification_UnprotectWrkbkBeforePreviewAStyle {
            get {
                return ResourceManager.GetString("Excel_ToastNotification_UnprotectWrkbkBeforePreviewAStyle", resourceCulture);
            }
        }

        internal static string Excel_Unable_To_Open_File {
            get {
                return ResourceManager.GetString("Excel_Unable_To_Open_File", resourceCulture);
            }
        }

        internal static string Excel_Undo_AddBookmark {
            get {
                return ResourceManager.GetString("Excel_Undo_AddBookmark", resourceCulture);
            }
        }

        internal static string Excel_Undo_AdjustColumns {
            get {
                return ResourceManager.GetString("Excel_Undo_AdjustColumns", resourceCulture);
            }
        }

        internal static string Excel_Undo_AdjustFormulaReference {
            get {
                return ResourceManager.GetString("Excel_Undo_AdjustFormulaReference", resourceCulture);
            }
        }

        internal static string Excel_Undo_AdjustRows {
            get {
                return ResourceManager.GetString("Excel_Undo_AdjustRows", resourceCulture);
            }
        }

        internal static string Excel_Undo_ApplyMELMEFENPaintbrush {
            get {
                return ResourceManager.GetString("Excel_Undo_ApplyMELMEFENPaintbrush", resourceCulture);
            }
        }

        internal static string Excel_Undo_AutoColor {
            get {
                return ResourceManager.GetString("Excel_Undo_AutoColor", resourceCulture);
            }
        }

        internal static string Excel_Undo_AutoColumnWidth {
            get {
                return ResourceManager.GetString("Excel_Undo_AutoColumnWidth", resourceCulture);
            }
        }

        internal static string Excel_Undo_AutoRowHeight {
            get {
                return ResourceManager.GetString("Excel_Undo_AutoRowHeight", resourceCulture);
            }
        }

        internal static string Excel_Undo_BackgroundColorCycle {
            get {
                return ResourceManager.GetString("Excel_Undo_BackgroundColorCycle", resourceCulture);
            }
        }

        internal static string Excel_Undo_ChangeFontSize {
            get {
                return ResourceManager.GetString("Excel_Undo_ChangeFontSize", resourceCulture);
            }
        }

        internal static string Excel_Undo_ChangeGrouping {
            get {
                return ResourceManager.GetString("Excel_Undo_ChangeGrouping", resourceCulture);
            }
        }

        internal static string Excel_Undo_ChangeVisibility {
            get {
                return ResourceManager.GetString("Excel_Undo_ChangeVisibility", resourceCulture);
            }
        }

        internal static string Excel_Undo_CharacterCaseCycle {
            get {
                return ResourceManager.GetString("Excel_Undo_CharacterCaseCycle", resourceCulture);
            }
        }

        internal static string Excel_Undo_CleanUpNamedRanges {
            get {
                return ResourceManager.GetString("Excel_Undo_CleanUpNamedRanges", resourceCulture);
            }
        }

        internal static string Excel_Undo_ClearBookmarks {
            get {
                return ResourceManager.GetString("Excel_Undo_ClearBookmarks", resourceCulture);
            }
        }

        internal static string Excel_Undo_CleverAnchoring {
            get {
                return ResourceManager.GetString("Excel_Undo_CleverAnchoring", resourceCulture);
            }
        }

        internal static string Excel_Undo_CleverCopyDown {
            get {
                return ResourceManager.GetString("Excel_Undo_CleverCopyDown", resourceCulture);
            }
        }

        internal static string Excel_Undo_CleverCopyRight {
            get {
                return ResourceManager.GetString("Excel_Undo_CleverCopyRight", resourceCulture);
            }
        }
    }
}
