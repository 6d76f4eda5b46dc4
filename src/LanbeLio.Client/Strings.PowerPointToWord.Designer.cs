namespace LanbeLio.Client {
    internal partial class Strings {

        internal static string PowerPoint_TableOfContents_SectionBreakMustBeTextBoxWarning {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_SectionBreakMustBeTextBoxWarning", resourceCulture);
            }
        }

        internal static string PowerPoint_TableOfContents_SelectOnlyOneShapeForSectionBreakWarning {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_SelectOnlyOneShapeForSectionBreakWarning", resourceCulture);
            }
        }

        internal static string PowerPoint_TableOfContents_SlideColumnPrefix {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_SlideColumnPrefix", resourceCulture);
            }
        }

        internal static string PowerPoint_TableOfContents_Title_Overview_slide {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_Title_Overview_slide", resourceCulture);
            }
        }

        internal static string PowerPoint_TableOfContents_TwoColumnFitToPage {
            get {
                return ResourceManager.GetString("PowerPoint_TableOfContents_TwoColumnFitToPage", resourceCulture);
            }
        }

        internal static string PowerPoint_Validation_PasswordProtectedMessage {
            get {
                return ResourceManager.GetString("PowerPoint_Validation_PasswordProtectedMessage", resourceCulture);
            }
        }

        internal static string PowerPoint_Validation_PresentationInUse {
            get {
                return ResourceManager.GetString("PowerPoint_Validation_PresentationInUse", resourceCulture);
            }
        }

        internal static string PowerPoint_Validation_UnresponsiveApp {
            get {
                return ResourceManager.GetString("PowerPoint_Validation_UnresponsiveApp", resourceCulture);
            }
        }

        internal static string PresCenterCharting_AxisSingleCurrency {
            get {
                return ResourceManager.GetString("PresCenterCharting_AxisSingleCurrency", resourceCulture);
            }
        }

        internal static string PresCenterCharting_Charting_PlotChartByRowsNotSupported {
            get {
                return ResourceManager.GetString("PresCenterCharting_Charting_PlotChartByRowsNotSupported", resourceCulture);
            }
        }

        internal static string Presentation_AdminNotification_AllSettings {
            get {
                return ResourceManager.GetString("Presentation_AdminNotification_AllSettings", resourceCulture);
            }
        }

        internal static string Presentation_AdminNotification_AllSettings_Info {
            get {
                return ResourceManager.GetString("Presentation_AdminNotification_AllSettings_Info", resourceCulture);
            }
        }

        internal static string Presentation_AdminNotification_QuickKeysOnly {
            get {
                return ResourceManager.GetString("Presentation_AdminNotification_QuickKeysOnly", resourceCulture);
            }
        }

        internal static string Presentation_AdminNotification_QuickKeysOnly_Info {
            get {
                return ResourceManager.GetString("Presentation_AdminNotification_QuickKeysOnly_Info", resourceCulture);
            }
        }

        internal static string Presentation_AdminNotification_QuickLinksOnly {
            get {
                return ResourceManager.GetString("Presentation_AdminNotification_QuickLinksOnly", resourceCulture);
            }
        }

        internal static string Presentation_AdminNotification_QuickLinksOnly_Info {
            get {
                return ResourceManager.GetString("Presentation_AdminNotification_QuickLinksOnly_Info", resourceCulture);
            }
        }

        internal static string Presentation_Configurations_Title {
            get {
                return ResourceManager.GetString("Presentation_Configurations_Title", resourceCulture);
            }
        }

        internal static string Presentation_OfficeTemplatesSettingsControl_Title {
            get {
                return ResourceManager.GetString("Presentation_OfficeTemplatesSettingsControl_Title", resourceCulture);
            }
        }

        internal static string Presentation_SaveRevertQuickKeys_Title {
            get {
                return ResourceManager.GetString("Presentation_SaveRevertQuickKeys_Title", resourceCulture);
            }
        }

        internal static string Presentation_ToastNotification_ForcedAllSettings {
            get {
                return ResourceManager.GetString("Presentation_ToastNotification_ForcedAllSettings", resourceCulture);
            }
        }

        internal static string Presentation_ToastNotification_ForcedQuickKeysSettings {
            get {
                return ResourceManager.GetString("Presentation_ToastNotification_ForcedQuickKeysSettings", resourceCulture);
            }
        }

        internal static string Presentation_ToastNotification_ForcedQuickLinksSettings {
            get {
                return ResourceManager.GetString("Presentation_ToastNotification_ForcedQuickLinksSettings", resourceCulture);
            }
        }

        internal static string Saml_LoginErrorMessage {
            get {
                return ResourceManager.GetString("Saml_LoginErrorMessage", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_ChooseContigTbl {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_ChooseContigTbl", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_ChooseContigTxt {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_ChooseContigTxt", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_ChooseSendChrt {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_ChooseSendChrt", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_ChooseSendTbl {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_ChooseSendTbl", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_ChooseSendTxt {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_ChooseSendTxt", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_ChooseSingleCell {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_ChooseSingleCell", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_Chrt_Success {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_Chrt_Success", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_EntireWorkbookRowColumnSelection {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_EntireWorkbookRowColumnSelection", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_ExcelSelectionIsNotValid {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_ExcelSelectionIsNotValid", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_NoActivePptPresentation {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_NoActivePptPresentation", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_Pic_Success {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_Pic_Success", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_PptIsNotRunning {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_PptIsNotRunning", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_PptNotEnabled {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_PptNotEnabled", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_PptWrongView {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_PptWrongView", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_SaveWorkbook {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_SaveWorkbook", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_Success {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_Success", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_Tbl_Success {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_Tbl_Success", resourceCulture);
            }
        }

        internal static string ShortCutKeys_SendToPpt_Txt_Success {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_Txt_Success", resourceCulture);
            }
        }

        internal static string StrNoResults {
            get {
                return ResourceManager.GetString("StrNoResults", resourceCulture);
            }
        }

        internal static string StrTooManyResults {
            get {
                return ResourceManager.GetString("StrTooManyResults", resourceCulture);
            }
        }

        internal static string Word_ContentLibrary_NoValidObjectsSelected {
            get {
                return ResourceManager.GetString("Word_ContentLibrary_NoValidObjectsSelected", resourceCulture);
            }
        }

        internal static string Word_Copy_WarningAddingToWordContentLibrary {
            get {
                return ResourceManager.GetString("Word_Copy_WarningAddingToWordContentLibrary", resourceCulture);
            }
        }

        internal static string Word_General_AboutFormTitleEscaped {
            get {
                return ResourceManager.GetString("Word_General_AboutFormTitleEscaped", resourceCulture);
            }
        }

        internal static string Word_General_AddinDescription {
            get {
                return ResourceManager.GetString("Word_General_AddinDescription", resourceCulture);
            }
        }

        internal static string Word_General_ErrorSavingDocumentUsingSaveAs {
            get {
                return ResourceManager.GetString("Word_General_ErrorSavingDocumentUsingSaveAs", resourceCulture);
            }
        }

        internal static string Word_General_IsInReadOnly {
            get {
                return ResourceManager.GetString("Word_General_IsInReadOnly", resourceCulture);
            }
        }

        internal static string Word_General_PleaseOpenDocumentFirst {
            get {
                return ResourceManager.GetString("Word_General_PleaseOpenDocumentFirst", resourceCulture);
            }
        }

        internal static string Word_General_PleaseUnprotect {
            get {
                return ResourceManager.GetString("Word_General_PleaseUnprotect", resourceCulture);
            }
        }

        internal static string Word_General_PluginName {
            get {
                return ResourceManager.GetString("Word_General_PluginName", resourceCulture);
            }
        }

        internal static string Word_GoToSource_TableCorruptedNotShowAgain {
            get {
                return ResourceManager.GetString("Word_GoToSource_TableCorruptedNotShowAgain", resourceCulture);
            }
        }

        internal static string Word_GoToSource_TableIsCorrupted {
            get {
                return ResourceManager.GetString("Word_GoToSource_TableIsCorrupted", resourceCulture);
            }
        }

        internal static string Word_LinkedItemManager_ObjectsRemoved {
            get {
                return ResourceManager.GetString("Word_LinkedItemManager_ObjectsRemoved", resourceCulture);
            }
        }

        internal static string Word_Login_FailureEscaped {
            get {
                return ResourceManager.GetString("Word_Login_FailureEscaped", resourceCulture);
            }
        }

        internal static string Word_Paste_CantPasteInlineToSmartObjects {
            get {
                return ResourceManager.GetString("Word_Paste_CantPasteInlineToSmartObjects", resourceCulture);
            }
        }

        internal static string Word_Paste_InCommentsNotSupported {
            get {
                return ResourceManager.GetString("Word_Paste_InCommentsNotSupported", resourceCulture);
            }
        }

        internal static string Word_Paste_InPlainTextControlNotSupported {
            get {
                return ResourceManager.GetString("Word_Paste_InPlainTextControlNotSupported", resourceCulture);
            }
        }

        internal static string Word_Paste_Into_NonUniform_Table {
            get {
                return ResourceManager.GetString("Word_Paste_Into_NonUniform_Table", resourceCulture);
            }
        }

        internal static string Word_PasteIntoTable_TableIsLinked {
            get {
                return ResourceManager.GetString("Word_PasteIntoTable_TableIsLinked", resourceCulture);
            }
        }

        internal static string Word_PresLinkSettings_CheckWorkingDir {
            get {
                return ResourceManager.GetString("Word_PresLinkSettings_CheckWorkingDir", resourceCulture);
            }
        }

        internal static string Word_PresLinkSettings_DefinePasteScope {
            get {
                return ResourceManager.GetString("Word_PresLinkSettings_DefinePasteScope", resourceCulture);
            }
        }

        internal static string Word_PresLinkSettings_DefineUpdateScope {
            get {
                return ResourceManager.GetString("Word_PresLinkSettings_DefineUpdateScope", resourceCulture);
            }
        }

        internal static string Word_PresLinkSettings_UpdateOnOpen {
            get {
                return ResourceManager.GetString("Word_PresLinkSettings_UpdateOnOpen", resourceCulture);
            }
        }

        internal static string Word_Settings_ResetDefaultsToolTip {
            get {
                return ResourceManager.GetString("Word_Settings_ResetDefaultsToolTip", resourceCulture);
            }
        }

        internal static string Word_Templates_UnableToCreateNewDcoumentToast {
            get {
                return ResourceManager.GetString("Word_Templates_UnableToCreateNewDcoumentToast", resourceCulture);
            }
        }

        internal static string Word_Update_UpdatePageNotAvailable {
            get {
                return ResourceManager.GetString("Word_Update_UpdatePageNotAvailable", resourceCulture);
            }
        }
    }
}
