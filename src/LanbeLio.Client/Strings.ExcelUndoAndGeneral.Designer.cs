namespace LanbeLio.Client {
    using System;
    
    
    internal partial class Strings {
        
        /// <summary>
        ///   Looks up a localized string similar to Hide Unselected.
        /// </summary>
        internal static string Excel_Undo_CleverHide {
            get {
                return ResourceManager.GetString("Excel_Undo_CleverHide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collapse Columns.
        /// </summary>
        internal static string Excel_Undo_CollapseColumns {
            get {
                return ResourceManager.GetString("Excel_Undo_CollapseColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collapse Rows.
        /// </summary>
        internal static string Excel_Undo_CollapseRows {
            get {
                return ResourceManager.GetString("Excel_Undo_CollapseRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fit to Contents.
        /// </summary>
        internal static string Excel_Undo_ColumnWidthCycle {
            get {
                return ResourceManager.GetString("Excel_Undo_ColumnWidthCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conditional Wrapping.
        /// </summary>
        internal static string Excel_Undo_ConditionalWrapping {
            get {
                return ResourceManager.GetString("Excel_Undo_ConditionalWrapping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decrease Precision.
        /// </summary>
        internal static string Excel_Undo_DecimalDecrease {
            get {
                return ResourceManager.GetString("Excel_Undo_DecimalDecrease", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase Precision.
        /// </summary>
        internal static string Excel_Undo_DecimalIncrease {
            get {
                return ResourceManager.GetString("Excel_Undo_DecimalIncrease", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decrease Zoom.
        /// </summary>
        internal static string Excel_Undo_DecreaseZoom {
            get {
                return ResourceManager.GetString("Excel_Undo_DecreaseZoom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete All Comments.
        /// </summary>
        internal static string Excel_Undo_DeleteAllComments {
            get {
                return ResourceManager.GetString("Excel_Undo_DeleteAllComments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Columns.
        /// </summary>
        internal static string Excel_Undo_DeleteColumns {
            get {
                return ResourceManager.GetString("Excel_Undo_DeleteColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Empty Comments.
        /// </summary>
        internal static string Excel_Undo_DeleteEmptyComments {
            get {
                return ResourceManager.GetString("Excel_Undo_DeleteEmptyComments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Rows.
        /// </summary>
        internal static string Excel_Undo_DeleteRows {
            get {
                return ResourceManager.GetString("Excel_Undo_DeleteRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expand Columns.
        /// </summary>
        internal static string Excel_Undo_ExpandColumns {
            get {
                return ResourceManager.GetString("Excel_Undo_ExpandColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expand Rows.
        /// </summary>
        internal static string Excel_Undo_ExpandRows {
            get {
                return ResourceManager.GetString("Excel_Undo_ExpandRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fit to PowerPoint Shape.
        /// </summary>
        internal static string Excel_Undo_FitToPPTShape {
            get {
                return ResourceManager.GetString("Excel_Undo_FitToPPTShape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fit to Word Shape.
        /// </summary>
        internal static string Excel_Undo_FitToWordShape {
            get {
                return ResourceManager.GetString("Excel_Undo_FitToWordShape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fix All Comments.
        /// </summary>
        internal static string Excel_Undo_FixAllComments {
            get {
                return ResourceManager.GetString("Excel_Undo_FixAllComments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fix Selected Comments.
        /// </summary>
        internal static string Excel_Undo_FixSelectedComments {
            get {
                return ResourceManager.GetString("Excel_Undo_FixSelectedComments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flex Paste (Plug-in).
        /// </summary>
        internal static string Excel_Undo_FlexPaste {
            get {
                return ResourceManager.GetString("Excel_Undo_FlexPaste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hardcode Selection.
        /// </summary>
        internal static string Excel_Undo_HardcodeSelection {
            get {
                return ResourceManager.GetString("Excel_Undo_HardcodeSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase Zoom.
        /// </summary>
        internal static string Excel_Undo_IncreaseZoom {
            get {
                return ResourceManager.GetString("Excel_Undo_IncreaseZoom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decrease Indent.
        /// </summary>
        internal static string Excel_Undo_IndentDecrease {
            get {
                return ResourceManager.GetString("Excel_Undo_IndentDecrease", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase Indent.
        /// </summary>
        internal static string Excel_Undo_IndentIncrease {
            get {
                return ResourceManager.GetString("Excel_Undo_IndentIncrease", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Columns.
        /// </summary>
        internal static string Excel_Undo_InsertColumns {
            get {
                return ResourceManager.GetString("Excel_Undo_InsertColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Data Validation List.
        /// </summary>
        internal static string Excel_Undo_InsertDataValidationList {
            get {
                return ResourceManager.GetString("Excel_Undo_InsertDataValidationList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert PowerPoint Placeholder.
        /// </summary>
        internal static string Excel_Undo_InsertPptPlaceholder {
            get {
                return ResourceManager.GetString("Excel_Undo_InsertPptPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Rows.
        /// </summary>
        internal static string Excel_Undo_InsertRows {
            get {
                return ResourceManager.GetString("Excel_Undo_InsertRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leader Dots.
        /// </summary>
        internal static string Excel_Undo_LeaderDots {
            get {
                return ResourceManager.GetString("Excel_Undo_LeaderDots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move.
        /// </summary>
        internal static string Excel_Undo_Move {
            get {
                return ResourceManager.GetString("Excel_Undo_Move", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste Row and Column Properties.
        /// </summary>
        internal static string Excel_Undo_PasteRowAndColumnProperties {
            get {
                return ResourceManager.GetString("Excel_Undo_PasteRowAndColumnProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste Special.
        /// </summary>
        internal static string Excel_Undo_PasteSpecial {
            get {
                return ResourceManager.GetString("Excel_Undo_PasteSpecial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Formula References.
        /// </summary>
        internal static string Excel_Undo_RemoveReferences {
            get {
                return ResourceManager.GetString("Excel_Undo_RemoveReferences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fit to Contents.
        /// </summary>
        internal static string Excel_Undo_RowHeightCycle {
            get {
                return ResourceManager.GetString("Excel_Undo_RowHeightCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shift Decimal.
        /// </summary>
        internal static string Excel_Undo_ShiftDecimal {
            get {
                return ResourceManager.GetString("Excel_Undo_ShiftDecimal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Style Cycle.
        /// </summary>
        internal static string Excel_Undo_StyleCycle {
            get {
                return ResourceManager.GetString("Excel_Undo_StyleCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggle Gridlines.
        /// </summary>
        internal static string Excel_Undo_ToggleGridlines {
            get {
                return ResourceManager.GetString("Excel_Undo_ToggleGridlines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggle Page Breaks.
        /// </summary>
        internal static string Excel_Undo_TogglePageBreaks {
            get {
                return ResourceManager.GetString("Excel_Undo_TogglePageBreaks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total Cycle.
        /// </summary>
        internal static string Excel_Undo_TotalCycle {
            get {
                return ResourceManager.GetString("Excel_Undo_TotalCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrap Text.
        /// </summary>
        internal static string Excel_Undo_WrapText {
            get {
                return ResourceManager.GetString("Excel_Undo_WrapText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Links to objects in other Excel sheets and workbooks will be converted to static values, so this operation cannot be undone..
        /// </summary>
        internal static string Excel_Unlink_PromptEscaped {
            get {
                return ResourceManager.GetString("Excel_Unlink_PromptEscaped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlinking....
        /// </summary>
        internal static string Excel_Unlink_UnlinkingTitle {
            get {
                return ResourceManager.GetString("Excel_Unlink_UnlinkingTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlink Selected.
        /// </summary>
        internal static string Excel_Unlink_UnlinkSelectedTooltip {
            get {
                return ResourceManager.GetString("Excel_Unlink_UnlinkSelectedTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlink Active Sheet.
        /// </summary>
        internal static string Excel_Unlink_UnlinkTooltip {
            get {
                return ResourceManager.GetString("Excel_Unlink_UnlinkTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlink Workbook.
        /// </summary>
        internal static string Excel_Unlink_UnlinkWorkbookTooltip {
            get {
                return ResourceManager.GetString("Excel_Unlink_UnlinkWorkbookTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlink Active Sheet Objects.
        /// </summary>
        internal static string Excel_Unlink_UnlinkWorksheetTooltip {
            get {
                return ResourceManager.GetString("Excel_Unlink_UnlinkWorksheetTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click this balloon to learn more..
        /// </summary>
        internal static string Excel_UpdateNotification_ClickBalloonForInfo {
            get {
                return ResourceManager.GetString("Excel_UpdateNotification_ClickBalloonForInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A new version of the Plug-in has been released. If you would like to update to the new version of the Plug-in, contact Client Support..
        /// </summary>
        internal static string Excel_UpdateNotification_NewVersionContactClientSupportEscaped {
            get {
                return ResourceManager.GetString("Excel_UpdateNotification_NewVersionContactClientSupportEscaped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are using the latest version. There is no new version to update..
        /// </summary>
        internal static string Excel_UpdateNotification_NoNewVersionEscaped {
            get {
                return ResourceManager.GetString("Excel_UpdateNotification_NoNewVersionEscaped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check Version.
        /// </summary>
        internal static string Excel_UpdateNotification_UpdateNotificationTitle {
            get {
                return ResourceManager.GetString("Excel_UpdateNotification_UpdateNotificationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update Notification.
        /// </summary>
        internal static string Excel_UpdateNotification_UpdateNotificationTitleEscaped {
            get {
                return ResourceManager.GetString("Excel_UpdateNotification_UpdateNotificationTitleEscaped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Line Item.
        /// </summary>
        internal static string Excel_Upload_AddFormula {
            get {
                return ResourceManager.GetString("Excel_Upload_AddFormula", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comment.
        /// </summary>
        internal static string Excel_Upload_Comment {
            get {
                return ResourceManager.GetString("Excel_Upload_Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} failed..
        /// </summary>
        internal static string Excel_Upload_Commit_Error {
            get {
                return ResourceManager.GetString("Excel_Upload_Commit_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} succeeded..
        /// </summary>
        internal static string Excel_Upload_Commit_Success {
            get {
                return ResourceManager.GetString("Excel_Upload_Commit_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a currency..
        /// </summary>
        internal static string Excel_Upload_EnterCurrency {
            get {
                return ResourceManager.GetString("Excel_Upload_EnterCurrency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a line item..
        /// </summary>
        internal static string Excel_Upload_EnterDataItem {
            get {
                return ResourceManager.GetString("Excel_Upload_EnterDataItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a date..
        /// </summary>
        internal static string Excel_Upload_EnterDate {
            get {
                return ResourceManager.GetString("Excel_Upload_EnterDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter one or more identifiers..
        /// </summary>
        internal static string Excel_Upload_EnterIdentifier {
            get {
                return ResourceManager.GetString("Excel_Upload_EnterIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a time period or date type..
        /// </summary>
        internal static string Excel_Upload_EnterPeriod {
            get {
                return ResourceManager.GetString("Excel_Upload_EnterPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a units type..
        /// </summary>
        internal static string Excel_Upload_EnterUnits {
            get {
                return ResourceManager.GetString("Excel_Upload_EnterUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a value..
        /// </summary>
        internal static string Excel_Upload_EnterValue {
            get {
                return ResourceManager.GetString("Excel_Upload_EnterValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filing Mode.
        /// </summary>
        internal static string Excel_Upload_FilingMode {
            get {
                return ResourceManager.GetString("Excel_Upload_FilingMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Line Item.
        /// </summary>
        internal static string Excel_Upload_FormulaBuilderFormTitle {
            get {
                return ResourceManager.GetString("Excel_Upload_FormulaBuilderFormTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Formula Location.
        /// </summary>
        internal static string Excel_Upload_FormulaLocation {
            get {
                return ResourceManager.GetString("Excel_Upload_FormulaLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Optional Parameters.
        /// </summary>
        internal static string Excel_Upload_OptionalParametersTitle {
            get {
                return ResourceManager.GetString("Excel_Upload_OptionalParametersTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action cannot be completed while the worksheet is in edit mode..
        /// </summary>
        internal static string Excel_Upload_PleaseLeaveEditMode {
            get {
                return ResourceManager.GetString("Excel_Upload_PleaseLeaveEditMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Comment MultiCell Range.
        /// </summary>
        internal static string Excel_Upload_RefEditCommentTitle {
            get {
                return ResourceManager.GetString("Excel_Upload_RefEditCommentTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Currency Multicell Range.
        /// </summary>
        internal static string Excel_Upload_RefEditCurrencyTitle {
            get {
                return ResourceManager.GetString("Excel_Upload_RefEditCurrencyTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Line Item MultiCell Range.
        /// </summary>
        internal static string Excel_Upload_RefEditDataItemTitle {
            get {
                return ResourceManager.GetString("Excel_Upload_RefEditDataItemTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Date Multicell Range.
        /// </summary>
        internal static string Excel_Upload_RefEditDateTitle {
            get {
                return ResourceManager.GetString("Excel_Upload_RefEditDateTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Filing Mode Multicell Range.
        /// </summary>
        internal static string Excel_Upload_RefEditFilingModeTitle {
            get {
                return ResourceManager.GetString("Excel_Upload_RefEditFilingModeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Formula Location Multicell Range.
        /// </summary>
        internal static string Excel_Upload_RefEditFormulaLocationTitle {
            get {
                return ResourceManager.GetString("Excel_Upload_RefEditFormulaLocationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Identifier MultiCell Range.
        /// </summary>
        internal static string Excel_Upload_RefEditIdentifierTitle {
            get {
                return ResourceManager.GetString("Excel_Upload_RefEditIdentifierTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Time Period MultiCell Range.
        /// </summary>
        internal static string Excel_Upload_RefEditPeriodTitle {
            get {
                return ResourceManager.GetString("Excel_Upload_RefEditPeriodTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Units MultiCell Range.
        /// </summary>
        internal static string Excel_Upload_RefEditUnitsTitles {
            get {
                return ResourceManager.GetString("Excel_Upload_RefEditUnitsTitles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Value MultiCell Range.
        /// </summary>
        internal static string Excel_Upload_RefEditValueTitle {
            get {
                return ResourceManager.GetString("Excel_Upload_RefEditValueTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required Parameters.
        /// </summary>
        internal static string Excel_Upload_RequiredParametersTitle {
            get {
                return ResourceManager.GetString("Excel_Upload_RequiredParametersTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected Line Items.
        /// </summary>
        internal static string Excel_Upload_SelectedFormulas {
            get {
                return ResourceManager.GetString("Excel_Upload_SelectedFormulas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Upload Prompt.
        /// </summary>
        internal static string Excel_Upload_ShowUploadPromptText {
            get {
                return ResourceManager.GetString("Excel_Upload_ShowUploadPromptText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start typing to search for data items..
        /// </summary>
        internal static string Excel_Upload_UploadFormulaBuilderSupertip {
            get {
                return ResourceManager.GetString("Excel_Upload_UploadFormulaBuilderSupertip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot complete this action while the worksheet is in edit mode..
        /// </summary>
        internal static string Excel_UploadFormualBuilder_ExcelEditMode {
            get {
                return ResourceManager.GetString("Excel_UploadFormualBuilder_ExcelEditMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload Formula Builder.
        /// </summary>
        internal static string Excel_UploadFormualBuilder_Name {
            get {
                return ResourceManager.GetString("Excel_UploadFormualBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close any Upload forms that are open..
        /// </summary>
        internal static string Excel_UploadSelection_CloseOpenForms {
            get {
                return ResourceManager.GetString("Excel_UploadSelection_CloseOpenForms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action cannot be completed because one or more of the upload cells is linked to a spreadsheet object in another sheet or another workbook..
        /// </summary>
        internal static string Excel_Validation_LinkedObjectNotFoundInBook {
            get {
                return ResourceManager.GetString("Excel_Validation_LinkedObjectNotFoundInBook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action cannot be completed because one or more of the upload cells is linked to a named range that has been removed..
        /// </summary>
        internal static string Excel_Validation_NamedRangeNotFound {
            get {
                return ResourceManager.GetString("Excel_Validation_NamedRangeNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action cannot be completed because one or more of the upload cells is linked to one or more entire worksheets.  Each upload cell can only draw data from specified worksheet cells..
        /// </summary>
        internal static string Excel_Validation_NamedRangeToEntireWorksheet {
            get {
                return ResourceManager.GetString("Excel_Validation_NamedRangeToEntireWorksheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action cannot be completed because one or more of the upload cells is linked to a multi-cell named range that contains empty cells--such as a table with some empty cells..
        /// </summary>
        internal static string Excel_Validation_NamedRangeToNoncontiguousRange {
            get {
                return ResourceManager.GetString("Excel_Validation_NamedRangeToNoncontiguousRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action cannot be completed because one or more of the upload cells is linked to a multi-cell range that was truncated at the bottom right by the original upload operation..
        /// </summary>
        internal static string Excel_Validation_OutOfPresentRange {
            get {
                return ResourceManager.GetString("Excel_Validation_OutOfPresentRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action is not supported while a sheet, workbook, or VBA project is password protected. Do you want to unprotect these now?.
        /// </summary>
        internal static string Excel_Validation_PasswordProtectedMessage {
            get {
                return ResourceManager.GetString("Excel_Validation_PasswordProtectedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action cannot be completed because one or more of the upload cells is linked to a spreadsheet object in a sheet that has been removed..
        /// </summary>
        internal static string Excel_Validation_SheetNotFoundInBook {
            get {
                return ResourceManager.GetString("Excel_Validation_SheetNotFoundInBook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in Automation Server--if medic is unsuccessful, please unplug and restart your computer..
        /// </summary>
        internal static string General_Automation_Error {
            get {
                return ResourceManager.GetString("General_Automation_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have entered a formula or a static value..
        /// </summary>
        internal static string General_Charting_AddedStringOrFormula {
            get {
                return ResourceManager.GetString("General_Charting_AddedStringOrFormula", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Entity.
        /// </summary>
        internal static string General_Charting_AddEntity {
            get {
                return ResourceManager.GetString("General_Charting_AddEntity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Data Item.
        /// </summary>
        internal static string General_Charting_AddMetric {
            get {
                return ResourceManager.GetString("General_Charting_AddMetric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Legend and Location.
        /// </summary>
        internal static string General_Charting_Annotations_LegendLocationFormTitle {
            get {
                return ResourceManager.GetString("General_Charting_Annotations_LegendLocationFormTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This chart type does not support Annotations..
        /// </summary>
        internal static string General_Charting_AnnotationsNotSupported_ChartType {
            get {
                return ResourceManager.GetString("General_Charting_AnnotationsNotSupported_ChartType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This data item type does not support Annotations..
        /// </summary>
        internal static string General_Charting_AnnotationsNotSupported_PeriodicMetricType {
            get {
                return ResourceManager.GetString("General_Charting_AnnotationsNotSupported_PeriodicMetricType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stock charts do not currently support Annotations..
        /// </summary>
        internal static string General_Charting_AnnotationsNotSupported_StockChart {
            get {
                return ResourceManager.GetString("General_Charting_AnnotationsNotSupported_StockChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If Native Format Changes are Preserved, you cannot make formatting changes.  To make formatting changes, go to Content Builder | Edit | Remove Native Format..
        /// </summary>
        internal static string General_Charting_ApplyFormat_Msg {
            get {
                return ResourceManager.GetString("General_Charting_ApplyFormat_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If Native Format Changes are Preserved, you can only change line properties (such as adding a marker).  Other formatting changes (like fill) are only applied to elements that you create in Excel..
        /// </summary>
        internal static string General_Charting_ApplyNativeChangesInExcel {
            get {
                return ResourceManager.GetString("General_Charting_ApplyNativeChangesInExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If Native Format Changes are Preserved, line properties apply to the whole series, all other properties are only applied to elements that you create in PowerPoint..
        /// </summary>
        internal static string General_Charting_ApplyNativeChangesInPowerpoint {
            get {
                return ResourceManager.GetString("General_Charting_ApplyNativeChangesInPowerpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If Native Format Changes are Preserved, you can only change line properties (such as adding a marker).  Other formatting changes (like fill) are only applied to elements that you create in Word..
        /// </summary>
        internal static string General_Charting_ApplyNativeChangesInWord {
            get {
                return ResourceManager.GetString("General_Charting_ApplyNativeChangesInWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The first value in the data item series must represent the result in the base year.  Please set the base year value to zero..
        /// </summary>
        internal static string General_Charting_BaseValueMustBeZero {
            get {
                return ResourceManager.GetString("General_Charting_BaseValueMustBeZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Market data capabilities required to use this functionality not provisioned for your {0}..
        /// </summary>
        internal static string General_Charting_CapabilityMissing {
            get {
                return ResourceManager.GetString("General_Charting_CapabilityMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chart Type will be reset to default..
        /// </summary>
        internal static string General_Charting_Chart_Type_Reset_Default {
            get {
                return ResourceManager.GetString("General_Charting_Chart_Type_Reset_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action may cause formatting changes to the chart.  Do you want to continue?.
        /// </summary>
        internal static string General_Charting_ConfirmChartTypeChange {
            get {
                return ResourceManager.GetString("General_Charting_ConfirmChartTypeChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action cannot be undone.&lt;p&gt;Do you wish to continue?.
        /// </summary>
        internal static string General_Charting_ConfirmSeriesRemoval_Msg {
            get {
                return ResourceManager.GetString("General_Charting_ConfirmSeriesRemoval_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Observe, this value can not be removed  because the remainder of this data item series is relative to this value and will be re-based..
        /// </summary>
        internal static string General_Charting_DeleteOfBaseValue {
            get {
                return ResourceManager.GetString("General_Charting_DeleteOfBaseValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Observe, because there are annotations on this chart, the X axis can not be changed.  One way to get around this limitation would be to create a new Excel chart..
        /// </summary>
        internal static string General_Charting_DeleteOfNotBaseValue {
            get {
                return ResourceManager.GetString("General_Charting_DeleteOfNotBaseValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Observe, there are annotations that can not be displayed on this chart because there are annotations on hidden series..
        /// </summary>
        internal static string General_Charting_HiddenAnnotations {
            get {
                return ResourceManager.GetString("General_Charting_HiddenAnnotations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Companies Entered: Please enter valid identifiers, drag a show-all function, or click Add.  Tip: Add is hotkeyed.&lt;br&gt;&lt;p&gt;&lt;p&gt;.
        /// </summary>
        internal static string General_Charting_IncorrectEntitiesEntered {
            get {
                return ResourceManager.GetString("General_Charting_IncorrectEntitiesEntered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unrecognized entities: Try removing unwanted spaces/punctuation, or use the data item finder to search for entities. Tip: Use the Add Entity hotkey to add entities from the data item finder.&lt;br&gt;&lt;p&gt;&lt;p&gt;.
        /// </summary>
        internal static string General_Charting_InvalidEntitiesEntered {
            get {
                return ResourceManager.GetString("General_Charting_InvalidEntitiesEntered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You attempted to plot a data item that must be capitalized during the upload process such as business descriptions and custom fields. These types are assigned only to a specific company type due to its source. For example, business description is only available for those companies that report restated business descriptions..
        /// </summary>
        internal static string General_Charting_InvalidEntityMetricCombination {
            get {
                return ResourceManager.GetString("General_Charting_InvalidEntityMetricCombination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}You cannot plot a stock metric with non-security entities. If you want to chart a Stock metric, please use {1} entities, or a forex entity (such as currency_exchange_eur/nok)..
        /// </summary>
        internal static string General_Charting_InvalidEntityStockMetricEntered {
            get {
                return ResourceManager.GetString("General_Charting_InvalidEntityStockMetricEntered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unrecognized data items: Please ensure that you are entering data item IDs, not names or symbols, and that you have no unwanted spaces or punctuation.  You can click an example to get a sense of how valid data item IDs look.&lt;br&gt;&lt;p&gt;&lt;p&gt;.
        /// </summary>
        internal static string General_Charting_InvalidMetricEntered {
            get {
                return ResourceManager.GetString("General_Charting_InvalidMetricEntered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Selection.
        /// </summary>
        internal static string General_Charting_InvalidSelection {
            get {
                return ResourceManager.GetString("General_Charting_InvalidSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to change chart type.
        /// </summary>
        internal static string General_Charting_LogError_ChartChangeMultipletimes {
            get {
                return ResourceManager.GetString("General_Charting_LogError_ChartChangeMultipletimes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Observe, this value can not be modified  because the remainder of this data item series is relative to this value and will be re-based..
        /// </summary>
        internal static string General_Charting_ModifyOfBaseValue {
            get {
                return ResourceManager.GetString("General_Charting_ModifyOfBaseValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Observe, because there are annotations on this chart, the X axis can not be changed.  One way to get around this limitation would be to create a new Excel chart..
        /// </summary>
        internal static string General_Charting_ModifyOfNotBaseValue {
            get {
                return ResourceManager.GetString("General_Charting_ModifyOfNotBaseValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The chart contains Content Library features that require a refresh to restore these features in other Microsoft applications.  Please make sure to refresh the chart..
        /// </summary>
        internal static string General_Charting_NativeMarker {
            get {
                return ResourceManager.GetString("General_Charting_NativeMarker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The chart contains Content Library features that will be lost upon refreshing the Excel chart..
        /// </summary>
        internal static string General_Charting_NativeMarkerOverwritten {
            get {
                return ResourceManager.GetString("General_Charting_NativeMarkerOverwritten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No data found..
        /// </summary>
        internal static string General_Charting_NoDataFound_Msg {
            get {
                return ResourceManager.GetString("General_Charting_NoDataFound_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One or more of the target cell references within the range are not empty and would be overwritten..
        /// </summary>
        internal static string General_Charting_RangeIsNotEmpty {
            get {
                return ResourceManager.GetString("General_Charting_RangeIsNotEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action changes any in-place object changes you have made to the chart and presents you will a fresh chart, are you sure you want to do this?.
        /// </summary>
        internal static string General_Charting_RefreshChart_Msg {
            get {
                return ResourceManager.GetString("General_Charting_RefreshChart_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The first value must be zero to represent the results in your base-year.&lt;p&gt;If you select &apos;Yes&apos; the first value of the series will be changed and any existing data will be re-based to the new first value. If you select &apos;No&apos; the value will not be changed..
        /// </summary>
        internal static string General_Charting_SetBaseValueToZero {
            get {
                return ResourceManager.GetString("General_Charting_SetBaseValueToZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sorry, only {0} series may be plotted in a native MS Word chart. Please simplify your request and try again..
        /// </summary>
        internal static string General_Charting_TooManySeriesErrorMessage {
            get {
                return ResourceManager.GetString("General_Charting_TooManySeriesErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Try selecting another entity or data item..
        /// </summary>
        internal static string General_Charting_UnSupported_ChartType_Msg {
            get {
                return ResourceManager.GetString("General_Charting_UnSupported_ChartType_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to X-Axis.
        /// </summary>
        internal static string General_Charting_X_Axis_Label {
            get {
                return ResourceManager.GetString("General_Charting_X-Axis_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Y-Axis.
        /// </summary>
        internal static string General_Charting_Y_Axis_Label {
            get {
                return ResourceManager.GetString("General_Charting_Y-Axis_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secondary Y-Axis.
        /// </summary>
        internal static string General_Charting_Y_Axis_Label2 {
            get {
                return ResourceManager.GetString("General_Charting_Y-Axis_Label2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performing this action requires that links in the Content Library be updated to the most recent version..If you do not clone, you may still see data, but updating your data may fail..If you do clone, (or already cloned,) any changes you make to an object in the cloned document&apos;s Content Library will not may not be transferred to this document..Do you want to clone the source document now?.
        /// </summary>
        internal static string General_Clone_CannotCloneUnsupportedLinkType {
            get {
                return ResourceManager.GetString("General_Clone_CannotCloneUnsupportedLinkType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred attempting to open the specified file. {0}.
        /// </summary>
        internal static string General_ContentLibrary_InvalidFilePath {
            get {
                return ResourceManager.GetString("General_ContentLibrary_InvalidFilePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;html&gt;&lt;p&gt;&lt;p style=&apos;color:LightSlateGray; font-family: Georgia; font-size: .8em&apos;&gt;This operation cannot be completed while one or more files in this workbook are using an old link structure..&lt;p&gt;To update the following {0,number,integer} file(s), please save and close this workbook. Then, from Excel&apos;s Plug-in ribbon, choose an update command in the &quot;File Updates&quot; section.&lt;p&gt;&lt;p style=&apos;font-family:courier new;font-size:12px&apos;&gt;{1}&lt;/html&gt;.
        /// </summary>
        internal static string General_ContentLibrary_SkippedFilesWithOldLinks {
            get {
                return ResourceManager.GetString("General_ContentLibrary_SkippedFilesWithOldLinks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;html&gt;&lt;p&gt;&lt;p style=&apos;color:LightSlateGray; font-family: Georgia; font-size: .8em&apos;&gt;This operation cannot be completed while a file in this workbook is using an old link structure..&lt;p&gt;To update the following file, please save and close this workbook. Then, from Excel&apos;s Plug-in ribbon, choose an update command in the &quot;File Updates&quot; section.&lt;p&gt;&lt;p style=&apos;font-family:courier new;font-size:12px&apos;&gt;{0}&lt;/html&gt;.
        /// </summary>
        internal static string General_ContentLibrary_SkippedFileWithOldLinks {
            get {
                return ResourceManager.GetString("General_ContentLibrary_SkippedFileWithOldLinks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort By.
        /// </summary>
        internal static string General_ContentLibrary_SortBy {
            get {
                return ResourceManager.GetString("General_ContentLibrary_SortBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This product is supported in AIX (Kiosks) only. Please contact your sales representative for information about our full range of services..
        /// </summary>
        internal static string General_ForgotPassword_CapabilityDenied {
            get {
                return ResourceManager.GetString("General_ForgotPassword_CapabilityDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your password has been mailed to: {0} . If you do not receive an email within a few minutes, the email address on file may be invalid. Please contact Client Support and reference your username for assistance with password retrieval..
        /// </summary>
        internal static string General_ForgotPassword_Mailed {
            get {
                return ResourceManager.GetString("General_ForgotPassword_Mailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred attempting to retrieve and mail your password. Please contact Client Support and reference your username for assistance..
        /// </summary>
        internal static string General_ForgotPassword_RetrievalError {
            get {
                return ResourceManager.GetString("General_ForgotPassword_RetrievalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The username you have entered does not exist. Check the spelling of your username and try again. If you are unsure of your username, please contact Client Support and reference the corporate identification number you received with your subscription..
        /// </summary>
        internal static string General_ForgotPassword_UsernameNotInSystem {
            get {
                return ResourceManager.GetString("General_ForgotPassword_UsernameNotInSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Data Item. [CTRL+SHIFT+Enter].
        /// </summary>
        internal static string General_FormulaBuilder_AddDataItem {
            get {
                return ResourceManager.GetString("General_FormulaBuilder_AddDataItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Data Item. [CTRL+Shift+Enter].
        /// </summary>
        internal static string General_FormulaBuilder_AddDataItemWithWPFHotkey {
            get {
                return ResourceManager.GetString("General_FormulaBuilder_AddDataItemWithWPFHotkey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Formula [F2].
        /// </summary>
        internal static string General_FormulaBuilder_AddFormula {
            get {
                return ResourceManager.GetString("General_FormulaBuilder_AddFormula", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Formula [F2].
        /// </summary>
        internal static string General_FormulaBuilder_AddFormulaWithWPFHotkey {
            get {
                return ResourceManager.GetString("General_FormulaBuilder_AddFormulaWithWPFHotkey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Formula Type.
        /// </summary>
        internal static string General_FormulaBuilder_FormulaType {
            get {
                return ResourceManager.GetString("General_FormulaBuilder_FormulaType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Identifiers.
        /// </summary>
        internal static string General_FormulaBuilder_Identifier {
            get {
                return ResourceManager.GetString("General_FormulaBuilder_Identifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search active tab [CTRL+F].
        /// </summary>
        internal static string General_FormulaBuilder_SearchActiveTab {
            get {
                return ResourceManager.GetString("General_FormulaBuilder_SearchActiveTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected Formulas.
        /// </summary>
        internal static string General_FormulaBuilder_SelectedFormulas {
            get {
                return ResourceManager.GetString("General_FormulaBuilder_SelectedFormulas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account.
        /// </summary>
        internal static string General_General_Account {
            get {
                return ResourceManager.GetString("General_General_Account", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced.
        /// </summary>
        internal static string General_General_Advanced {
            get {
                return ResourceManager.GetString("General_General_Advanced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced Options.
        /// </summary>
        internal static string General_General_AdvancedOptions {
            get {
                return ResourceManager.GetString("General_General_AdvancedOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply.
        /// </summary>
        internal static string General_General_Apply {
            get {
                return ResourceManager.GetString("General_General_Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply. [ENTER].
        /// </summary>
        internal static string General_General_ApplyWithHotkey {
            get {
                return ResourceManager.GetString("General_General_ApplyWithHotkey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply. [Ctrl+Enter].
        /// </summary>
        internal static string General_General_ApplyWithWPFHotkey {
            get {
                return ResourceManager.GetString("General_General_ApplyWithWPFHotkey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cache.
        /// </summary>
        internal static string General_General_Cache {
            get {
                return ResourceManager.GetString("General_General_Cache", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string General_General_Cancel {
            get {
                return ResourceManager.GetString("General_General_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel Failed.
        /// </summary>
        internal static string General_General_CancelFailed {
            get {
                return ResourceManager.GetString("General_General_CancelFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel. [ESC].
        /// </summary>
        internal static string General_General_CancelWithHotkey {
            get {
                return ResourceManager.GetString("General_General_CancelWithHotkey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel. [Esc].
        /// </summary>
        internal static string General_General_CancelWithWPFHotkey {
            get {
                return ResourceManager.GetString("General_General_CancelWithWPFHotkey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We are unable to connect to our licensing servers to make sure you are authorized to use this product. Please contact your system administrator and have them check that your firewall or proxy settings are not preventing outside access..
        /// </summary>
        internal static string General_General_CantConnectToServerEscaped {
            get {
                return ResourceManager.GetString("General_General_CantConnectToServerEscaped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to connect to licensing servers..
        /// </summary>
        internal static string General_General_CantConnectToServerTitle {
            get {
                return ResourceManager.GetString("General_General_CantConnectToServerTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Category:.
        /// </summary>
        internal static string General_General_CategoryLabel {
            get {
                return ResourceManager.GetString("General_General_CategoryLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ID.
        /// </summary>
        internal static string General_General_CIQID {
            get {
                return ResourceManager.GetString("General_General_CIQID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trading Item ID.
        /// </summary>
        internal static string General_General_CIQTradingItemID {
            get {
                return ResourceManager.GetString("General_General_CIQTradingItemID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click to Disable.
        /// </summary>
        internal static string General_General_ClickToDisable {
            get {
                return ResourceManager.GetString("General_General_ClickToDisable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click to Enable.
        /// </summary>
        internal static string General_General_ClickToEnable {
            get {
                return ResourceManager.GetString("General_General_ClickToEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Company Name.
        /// </summary>
        internal static string General_General_CompanyName {
            get {
                return ResourceManager.GetString("General_General_CompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        internal static string General_General_Copy {
            get {
                return ResourceManager.GetString("General_General_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Currency.
        /// </summary>
        internal static string General_General_Currency {
            get {
                return ResourceManager.GetString("General_General_Currency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data.
        /// </summary>
        internal static string General_General_Data {
            get {
                return ResourceManager.GetString("General_General_Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Item.
        /// </summary>
        internal static string General_General_DataItem {
            get {
                return ResourceManager.GetString("General_General_DataItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We ran into a problem delivering your message. Check to make sure the addresses below are valid..
        /// </summary>
        internal static string General_General_EmailErrorsEscaped {
            get {
                return ResourceManager.GetString("General_General_EmailErrorsEscaped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a company name or identifier..
        /// </summary>
        internal static string General_General_EnterIdentifier {
            get {
                return ResourceManager.GetString("General_General_EnterIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string General_General_Error {
            get {
                return ResourceManager.GetString("General_General_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Loading Plug-in.
        /// </summary>
        internal static string General_General_ErrorLoadingPlugin {
            get {
                return ResourceManager.GetString("General_General_ErrorLoadingPlugin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estimates.
        /// </summary>
        internal static string General_General_Estimates {
            get {
                return ResourceManager.GetString("General_General_Estimates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exchange.
        /// </summary>
        internal static string General_General_Exchange {
            get {
                return ResourceManager.GetString("General_General_Exchange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exchange.Ticker.
        /// </summary>
        internal static string General_General_ExchangeTicker {
            get {
                return ResourceManager.GetString("General_General_ExchangeTicker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expense Codes.
        /// </summary>
        internal static string General_General_ExpenseCodes {
            get {
                return ResourceManager.GetString("General_General_ExpenseCodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filing.
        /// </summary>
        internal static string General_General_Filing {
            get {
                return ResourceManager.GetString("General_General_Filing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Formulas.
        /// </summary>
        internal static string General_General_Formulas {
            get {
                return ResourceManager.GetString("General_General_Formulas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        internal static string General_General_General {
            get {
                return ResourceManager.GetString("General_General_General", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Go. [CTRL+Enter].
        /// </summary>
        internal static string General_General_GoWithWPFHotkey {
            get {
                return ResourceManager.GetString("General_General_GoWithWPFHotkey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Selection.
        /// </summary>
        internal static string General_General_InvalidSelectionTitle {
            get {
                return ResourceManager.GetString("General_General_InvalidSelectionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issue Name.
        /// </summary>
        internal static string General_General_IssueName {
            get {
                return ResourceManager.GetString("General_General_IssueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to N/A.
        /// </summary>
        internal static string General_General_NA {
            get {
                return ResourceManager.GetString("General_General_NA", resourceCulture);
            }
        }
    }
}
