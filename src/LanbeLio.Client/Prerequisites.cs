/*
 * Checks once per process whether a Windows hotfix is present. When it is missing and a download
 * exists for this OS, it shows a non-modal WPF window listing download links.
 * IsPrerequisiteMissing keeps its answer in static fields and writes the WMI result to the office
 * registry settings, so later processes skip the query once one succeeded. IsHotFixInstalled runs
 * the WMI query, and GetCrashHotfixFileName picks the file by OS version and CPU architecture.
 * While the window is open, the application's shutdown mode is set to explicit and restored when
 * it closes. Two further methods read Sync Framework install flags from the registry.
 */
namespace LanbeLio.Client
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Management;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;

    using FENDALIO.Logging;
    using FENDALIO.Utilities;
    using FENDALIO.Utilities.Helper;

    using Microsoft.Win32;

    public class Prerequisites
    {
        #region Constructor

        /// <summary>
        /// Set on the first call to IsPrerequisiteMissing; _prerequisiteMissing holds the answer
        /// every later call returns.
        /// </summary>
        private static bool _prerequisiteChecked;
        private static bool _prerequisiteMissing;

        #endregion

        #region Private Fields

        /// <summary>
        /// Shared by ShowHotfixesMissingDialog, the OK handler and the window's Closed handler,
        /// which all restore the application from this one value.
        /// </summary>
        private static System.Windows.ShutdownMode tempShutdownMode;

        #endregion
        #region Public Properties

        private static string PrerequisitesPath
        {
            get
            {
                // Base folder for downloads, built from the URLRoot setting; IsPrerequisiteMissing
                // appends the hotfix file name to it.
                return string.Format(@"http://{0}/MELMEFENDotNet/Excel/redist/", RegistryOfficeSettings.Default.URLRoot);
            }
        }

        #endregion Public Properties

        #region Public Methods

        public static bool IsPrerequisiteMissing()
        {
            if (!_prerequisiteChecked)
            {
                // Marked as checked before any work, so every later call goes straight to the
                // cached return, even if this pass logged an error.
                _prerequisiteChecked = true;

                //Build the hotfix list
                List<HotfixInfo> missingHotfixes = new List<HotfixInfo>();

                // When the registry already records success, no query runs and the method returns
                // false.
                if (!RegistryOfficeSettings.Default.IsPrerequisiteInstalled)
                {
                    //Check if required hotfixes are installed
                    bool isSatisfied = false;
                    try
                    {

                        // KB2541119 itself satisfies the check; failing that, KB3072633 is also
                        // accepted.
                        if (!IsHotFixInstalled("KB2541119"))
                        {
                            if (IsHotFixInstalled("KB3072633"))
                            {
                                isSatisfied = true;
                            }
                            else
                            {
                                // An empty name means no download exists for this OS or service
                                // pack, so nothing is listed, no dialog appears, and false is
                                // still recorded, so the next process queries again.
                                string hotFixLink = GetCrashHotfixFileName();
                                if (!string.IsNullOrEmpty(hotFixLink))
                                {
                                    hotFixLink = PrerequisitesPath + hotFixLink;
                                    missingHotfixes.Add(new HotfixInfo()
                                    {
                                        HotFixName = "Microsoft Windows Hotfix KB2541119",
                                        HotFixLink = hotFixLink
                                    });
                                }
                            }
                        }
                        else
                        {
                            isSatisfied = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed WMI query is only logged; isSatisfied stays false and the
                        // method returns false with no dialog.
                        Logger.Default.Error(ex);
                    }
                    // Record the hotfix detection result
                    RegistryOfficeSettings.Default.IsPrerequisiteInstalled = isSatisfied;
                }

                //Dislay in missing hotfixes - if any
                if (missingHotfixes.Count > 0)
                {
                    // Only reached when a download link was found, so the window always has at
                    // least one link.
                    _prerequisiteMissing = true;
                    Prerequisites.ShowHotfixesMissingDialog(missingHotfixes);
                }
            }

            return _prerequisiteMissing;
        }

        /// <summary>
        /// Upper-cases the ID and escapes backslashes and double quotes so it can sit inside the
        /// WQL string literal, e.g. kb2541119 becomes KB2541119.
        /// </summary>
        public static bool IsHotFixInstalled(string hotFixID)
	    {
            // Initialize return
            List<string> hotfixList = new List<string>();

            // Build query 
            string escapedHotFixID = hotFixID.ToUpper().Replace("\\", "\\\\").Replace("\"", "\\\"");
            // Win32_QuickFixEngineering lists installed updates; the WHERE clause narrows the rows
            // to the one ID.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher
                ("SELECT HotFixID FROM Win32_QuickFixEngineering WHERE HotFixID=\"" + escapedHotFixID + "\""))
            using (ManagementObjectCollection hotfixes = searcher.Get())
            {
                // Get records
                foreach (ManagementObject hotfix in hotfixes)
                {
                    using (hotfix)
                    {
                        hotfixList.Add(hotfix["HotFixID"].ToString());
                    }
                }
            }

            // Check results and Return
            if (string.IsNullOrWhiteSpace(hotfixList.FirstOrDefault()))
            {
                // Only the first row is checked; any row with a non-blank HotFixID means
                // installed.
                return false;
            }
            else
            {
                return true;
            }
	    }

        // Detect MSSyncFramework Runtime V2.1
        public static bool Detect_MSSyncFW()
        {
            string registryPath = string.Empty;
            string installStatus = string.Empty;

            // Detect_MSSyncFW reads the Install value under the X64 setup key in a 64-bit process,
            // else under the X86 key; when the value isn't 1, it reads the same value under the
            // 1033 subkey.
            if (Environment.Is64BitProcess) // One trick to find officebitsize
            {
                registryPath = @"SOFTWARE\Microsoft\Microsoft Sync Framework\v2.1\Setup\SynchronizationX64";
                RegistryKey mssynckey = Registry.LocalMachine.OpenSubKey(registryPath);
                if (mssynckey != null)
                {
                    // GetValue returns the default 0 when Install is absent, so a missing value
                    // counts as not installed.
                    installStatus = mssynckey.GetValue("Install", 0).ToString();
                    mssynckey.Close();
                    if ( Convert.ToInt32(installStatus) != 1 ) {
                        mssynckey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft Sync Framework\v2.1\Setup\SynchronizationX64\1033");
                        if (mssynckey != null)
                        {
                            installStatus = mssynckey.GetValue("Install", 0).ToString();
                            mssynckey.Close();
                        }
                    }
                }
                else
                {
                    // Without the base key the method returns false and never looks at the 1033
                    // subkey.
                    return false;
                }
            }
            else
            {
                registryPath = @"SOFTWARE\Microsoft\Microsoft Sync Framework\v2.1\Setup\SynchronizationX86";
                if (OSInformation.GetArchitecture() == CpuArchitecture.X64)
                {
                    // A 32-bit process on an X64 machine reads the X86 key through the explicit
                    // Wow6432Node path.
                    registryPath = @"SOFTWARE\Wow6432Node\Microsoft\Microsoft Sync Framework\v2.1\Setup\SynchronizationX86";
                }
                RegistryKey mssynckey = Registry.LocalMachine.OpenSubKey(registryPath);
                if (mssynckey != null)
                {
                    installStatus = mssynckey.GetValue("Install", 0).ToString();
                    mssynckey.Close();
                    if ( Convert.ToInt32(installStatus) != 1 ) {
                        registryPath = @"SOFTWARE\Microsoft\Microsoft Sync Framework\v2.1\Setup\SynchronizationX86\1033";
                        if (OSInformation.GetArchitecture() == CpuArchitecture.X64)
                        {
                            registryPath = @"SOFTWARE\Wow6432Node\Microsoft\Microsoft Sync Framework\v2.1\Setup\SynchronizationX86\1033";
                        }
                        mssynckey = Registry.LocalMachine.OpenSubKey(registryPath);
                        if (mssynckey != null)
                        {
                            installStatus = mssynckey.GetValue("Install", 0).ToString();
                            mssynckey.Close();
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            // The answer comes from whichever read ran last: the base key's value, or the 1033
            // subkey's value when that subkey exists.
            if (Convert.ToInt32(installStatus) == 1)
            {
                return true;
            }
            return false;
        }

        // Detect MSSyncFramework v2.1 Database Synchronization Services for ADO.NET 2.0
        public static bool Detect_MSSyncFWDB()
        {
            string registryPath = string.Empty;
            string installStatus = string.Empty;

            if (Environment.Is64BitProcess) // One trick to find officebitsize
            {
                // Same steps as Detect_MSSyncFW, for the SyncServicesADO setup keys.
                registryPath = @"SOFTWARE\Microsoft\Microsoft Sync Framework\v2.1\Setup\SyncServicesADOX64";
                RegistryKey mssynckey = Registry.LocalMachine.OpenSubKey(registryPath);
                if (mssynckey != null)
                {
                    installStatus = mssynckey.GetValue("Install", 0).ToString();
                    mssynckey.Close();
                    if ( Convert.ToInt32(installStatus) != 1 ) {
                        mssynckey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft Sync Framework\v2.1\Setup\SyncServicesADOX64\1033");
                        if (mssynckey != null)
                        {
                            installStatus = mssynckey.GetValue("Install", 0).ToString();
                            mssynckey.Close();
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                registryPath = @"SOFTWARE\Microsoft\Microsoft Sync Framework\v2.1\Setup\SyncServicesADOX86";
                if (OSInformation.GetArchitecture() == CpuArchitecture.X64)
                {
                    registryPath = @"SOFTWARE\Wow6432Node\Microsoft\Microsoft Sync Framework\v2.1\Setup\SyncServicesADOX86";
                }
                RegistryKey mssynckey = Registry.LocalMachine.OpenSubKey(registryPath);
                if (mssynckey != null)
                {
                    installStatus = mssynckey.GetValue("Install", 0).ToString();
                    mssynckey.Close();
                    if ( Convert.ToInt32(installStatus) != 1 ) {
                        registryPath = @"SOFTWARE\Microsoft\Microsoft Sync Framework\v2.1\Setup\SyncServicesADOX86\1033";
                        if (OSInformation.GetArchitecture() == CpuArchitecture.X64)
                        {
                            registryPath = @"SOFTWARE\Wow6432Node\Microsoft\Microsoft Sync Framework\v2.1\Setup\SyncServicesADOX86\1033";
                        }
                        mssynckey = Registry.LocalMachine.OpenSubKey(registryPath);
                        if (mssynckey != null)
                        {
                            installStatus = mssynckey.GetValue("Install", 0).ToString();
                            mssynckey.Close();
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            if (Convert.ToInt32(installStatus) == 1)
            {
                return true;
            }
            return false;
        }

        public static void ShowHotfixesMissingDialog(List<HotfixInfo> hotfixesList)
        {
            tempShutdownMode = System.Windows.Application.Current.ShutdownMode;
            // In WPF the default OnLastWindowClose mode would end the application when this
            // window, if it is the only one, closes; explicit mode prevents that until the saved
            // mode is restored.
            System.Windows.Application.Current.ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;

            System.Windows.Window window = new System.Windows.Window();

            StackPanel contentStack = new StackPanel();
            contentStack.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            contentStack.VerticalAlignment = VerticalAlignment.Stretch;

            window.Width = 400;
            window.Title = " OBRENIX LanbeLio Office Plug-in ";
            window.ResizeMode = ResizeMode.NoResize;
            window.ShowInTaskbar = false;
            // The window shows on top without taking focus from the host.
            window.ShowActivated = false;
            window.WindowStyle = WindowStyle.ToolWindow;
            window.Background = new SolidColorBrush(System.Windows.SystemColors.ControlColor);

            StackPanel middleStackParent = new StackPanel();
            middleStackParent.Orientation = Orientation.Horizontal;
            middleStackParent.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            middleStackParent.VerticalAlignment = VerticalAlignment.Stretch;

            Image img = new Image();

            // Loads the icon from a resource in the LanbeLio.Office.UI assembly through a pack
            // URI.
            var imgUri = new System.Uri(@"pack://application:,,,/LanbeLio.Office.UI;component/res/warning_ref.ico", UriKind.Absolute);
            img.Source = new System.Windows.Media.Imaging.BitmapImage(imgUri);
        
            img.Width = 40;

            img.Stretch = System.Windows.Media.Stretch.Uniform;
            img.VerticalAlignment = VerticalAlignment.Top;
            img.Margin = new System.Windows.Thickness(5,16,10,0);
            middleStackParent.Children.Add(img);

            StackPanel middleStackChild = new StackPanel();
            middleStackChild.Orientation = Orientation.Vertical;
            middleStackChild.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            // The message carries its own line breaks; the width is fixed at 400 and the height is
            // sized to the content further down.
            TextBlock messageBlock = new TextBlock(new Run("\r\nTo use the Library, Table of Contents and Corporate Design \r\nCheck features, the following software is required. If you have \r\nadministrative rights, click the link(s) below to download the \r\nsoftware. If not, please contact your IT team.\r\n"));
            messageBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            messageBlock.VerticalAlignment = VerticalAlignment.Top;
            messageBlock.Margin = new Thickness(0, 0, 5, 0);
            middleStackChild.Children.Add(messageBlock);

            foreach (HotfixInfo hotFix in hotfixesList)
            {
                Hyperlink hl = new Hyperlink();
                hl.Inlines.Add(hotFix.HotFixName);                
                // HotFixLink must be an absolute URI; links built by IsPrerequisiteMissing are the
                // http base path plus a file name.
                hl.NavigateUri = new Uri(hotFix.HotFixLink);
                // A Hyperlink in a plain Window does not navigate by itself, so the handler opens
                // the URL.
                hl.RequestNavigate += new System.Windows.Navigation.RequestNavigateEventHandler(Hyperlink_RequestNavigate);

                TextBlock hlTextBlock = new TextBlock();
                // The leading dash uses the hyperlink's foreground so it matches the link text.
                hlTextBlock.Inlines.Add(new Run(" - ") { Foreground = hl.Foreground });
                hlTextBlock.Inlines.Add(hl);

                middleStackChild.Children.Add(hlTextBlock);
            }

            // Add the 'Ok' button
            Button okButton = new Button();
            okButton.Content = "OK";
            okButton.Width = 50;
            okButton.Margin = new Thickness(10.0);
            okButton.Click += new RoutedEventHandler(btnOK_Click);

            middleStackParent.Children.Add(middleStackChild);

            contentStack.Children.Add(middleStackParent);
            contentStack.Children.Add(okButton);

            window.Content = contentStack;
            window.SizeToContent = SizeToContent.Height;
            window.Topmost = true;
            // Restores the saved shutdown mode however the window is closed, including from the
            // title bar.
            window.Closed += (sender, e) =>
            {
                System.Windows.Application.Current.ShutdownMode = tempShutdownMode;
            };
            // Show returns at once, so IsPrerequisiteMissing reports true while the window is
            // still open.
            window.Show();
        }

        static void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Finds the window by walking the parents from the button to contentStack to the
            // window, so the OK button must stay a direct child of the StackPanel that is the
            // window's content.
            Button ok = (Button)sender;
            StackPanel contentStack = (StackPanel)ok.Parent;

            Window window = (Window)contentStack.Parent;
            window.Close();

            System.Windows.Application.Current.ShutdownMode = tempShutdownMode;
        }


        static void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // Hands the URL string to Process.Start.
            System.Diagnostics.Process.Start(e.Uri.ToString());
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Get Architecture and Windows version based hotfix zip name.
        /// </summary>
        private static string GetCrashHotfixFileName()
        {
            CpuArchitecture arch = OSInformation.GetArchitecture();
            var version = OSInformation.GetVersion();

            // Windows 7/Vista/2008 SP2/2008
            if (version != OSInformation.Version.Win7 &&
                version != OSInformation.Version.WinVista &&
                version != OSInformation.Version.Win2008 &&
                version != OSInformation.Version.Win2008R2)
            {
                return string.Empty;
            }


            // Server 2008 and Vista builds below 6002 also get no file.
            if (version == OSInformation.Version.Win2008 &&
                Environment.OSVersion.Version.Build < 6002) // Win2008- RTM
            {
                return string.Empty;
            }

            if (version == OSInformation.Version.WinVista &&
                Environment.OSVersion.Version.Build < 6002) // Vista- RTM
            {
                return string.Empty;
            }

            // Any architecture other than X64 takes the x86 file names.
            if (arch == CpuArchitecture.X64)
            {
                if (version == OSInformation.Version.Win7 || version == OSInformation.Version.Win2008R2)
                {
                    return "Windows6.1-KB2541119-v3-x64.zip";
                }

                if (version == OSInformation.Version.WinVista || version == OSInformation.Version.Win2008)
                {
                    return "Windows6.0-KB2541119-x64.zip";
                }
            }
            else
            {
                if (version == OSInformation.Version.Win7 || version == OSInformation.Version.Win2008R2)
                {
                    return "Windows6.1-KB2541119-v3-x86.zip";
                }

                if (version == OSInformation.Version.WinVista || version == OSInformation.Version.Win2008)
                {
                    return "Windows6.0-KB2541119-x86.zip";
                }
            }

            // Reached only when the version matches none of the pairs above.
            return string.Empty;
        }

        #endregion

        #region HotfixInfo

        /// <summary>
        /// A display name and an absolute download link for one entry in the missing-hotfix window.
        /// </summary>
        public class HotfixInfo
        {
            public string HotFixName { get; set; }
            public string HotFixLink { get; set; }
        }

        #endregion HotfixInfo
    }
}
