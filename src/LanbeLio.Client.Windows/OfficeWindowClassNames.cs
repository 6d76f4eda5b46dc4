namespace LanbeLio.Client.Windows {
    /// <summary>
    /// Each value has to equal the registered window class name exactly for a lookup by class name
    /// to find it. Several names share a value: WordMainWorkspaceWindowClass and
    /// WordAccessibilityWindowClass are both "_WwG". PowerPointAccessibilityWindowClass and
    /// PowerPointMdiClientPaneWindowClass are both "paneClassDC".
    /// PowerPoint2013AccessibilityWindowClass and PowerPointMdiClientChildWindowClass are both
    /// "mdiClass". Editing one of a pair leaves its twin unchanged. A match on the value cannot
    /// tell which role was meant, and a switch using both of a pair as case labels will not
    /// compile. The PowerPoint main frame names and the Excel page layout header names differ by
    /// Office version, so code that must find them on any version has to try each one. Being const,
    /// the strings are copied into callers at compile time, and callers in other assemblies keep
    /// the old value until rebuilt.
    /// </summary>
    public static class OfficeWindowClassNames {

        /// <summary>
        /// Main excel window class name.
        /// </summary>
        public const string ExcelMainWindowClass = "XLMAIN";
        /// <summary>
        /// The excel desktop window class
        /// </summary>
        public const string ExcelDesktopWindowClass = "XLDESK";
        /// <summary>
        /// The excel editor window class
        /// </summary>
        public const string ExcelEditorWindowClass = "EXCEL<";
        /// <summary>
        /// The excel active worksheet window class
        /// </summary>
        public const string ExcelActiveWorksheetWindowClass = "EXCEL9";
        /// <summary>
        /// The excel print preview window class
        /// </summary>
        public const string ExcelPrintPreviewWindowClass = "EXCELB";
        /// <summary>
        /// The excel accessibility window class
        /// </summary>
        public const string ExcelAccessibilityWindowClass = "EXCEL7";
        /// <summary>
        /// The page layout header class, excel 2007
        /// </summary>
        public const string Excel2007PageLayoutHeaderWindowClass = "EXCELG";
        /// <summary>
        /// The page layout header class, excel 2010
        /// </summary>
        public const string Excel2010PageLayoutHeaderWindowClass = "EXCELF";
        /// <summary>
        /// The Backstage view.
        /// </summary>
        public const string Excel2010FileMenuWindow = "FullpageUIHost";

        /// <summary>
        /// Window class for edit mode window
        /// </summary>
        public const string ExcelEditModeWindowClass = "EXCEL6";

        /// <summary>
        /// Main Word window class name
        /// </summary>
        public const string WordMainWindowClass = "OpusApp";
        /// <summary>
        /// Window class for ole object container window
        /// </summary>
        public const string WordOleObjectContainerWindowClass = "_WwT";
        /// <summary>
        /// Window class for main workspace window
        /// </summary>
        public const string WordMainWorkspaceWindowClass = "_WwG";
        /// <summary>
        /// Window class for empty pane window
        /// </summary>
        public const string WordEmptyPaneWindowClass = "_WwB";
        /// <summary>
        /// Window class for the window main frame
        /// </summary>
        public const string WordWindowMainFrameClass = "_WwF";
        /// <summary>
        /// Window class for main accessibility window
        /// </summary>
        public const string WordAccessibilityWindowClass = "_WwG";

        /// <summary>
        /// Main PowerPoint (2000) window class name.
        /// </summary>
        public const string PowerPoint2000MainWindowClass = "PP9FrameClass";
        /// <summary>
        /// Main PowerPoint (2003) window class name.
        /// </summary>
        public const string PowerPoint2003MainWindowClass = "PP11FrameClass";
        /// <summary>
        /// Main PowerPoint (2007) window class name.
        /// </summary>
        public const string PowerPoint2007MainWindowClass = "PP12FrameClass";
        /// <summary>
        /// Main PowerPoint (2010) window class name.
        /// </summary>
        public const string PowerPoint2010MainWindowClass = "PPTFrameClass";
        /// <summary>
        /// Window class for main accessibility window
        /// </summary>
        public const string PowerPointAccessibilityWindowClass = "paneClassDC";
        /// <summary>
        /// Window class for main accessibility window in PP2013
        /// </summary>
        public const string PowerPoint2013AccessibilityWindowClass = "mdiClass";
        /// <summary>
        /// Window class for MDI client PowerPoint pane
        /// </summary>
        public const string PowerPointMdiClientWindowClass = "MDIClient";
        /// <summary>
        /// Window class for MdiClient child window
        /// </summary>
        public const string PowerPointMdiClientChildWindowClass = "mdiClass";
        /// <summary>
        /// Windows class for MdiClient pane window
        /// </summary>
        public const string PowerPointMdiClientPaneWindowClass = "paneClassDC";

        /// <summary>
        /// Window class for ole object container window
        /// </summary>
        public const string PowerPointOleObjectContainerWindowClass = "childClass";
        /// <summary>
        /// The On-Object customization button class in PowerPoint.
        /// </summary>
        public const string OnObjectCustomizationButtonClass = "NUIDialog";

    }
}
