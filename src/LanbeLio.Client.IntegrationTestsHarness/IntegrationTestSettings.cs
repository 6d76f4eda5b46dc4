/*
 * Holds integration test settings that XmlSerializer reads from a file. Each FileInfo property is
 * marked XmlIgnore and paired with a string property under an element of the same name. That
 * string's getter returns the full path and its setter builds a new FileInfo, so the paths
 * round-trip as text.
 */
using System.IO;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using System.Web.Services.Description;
using System.Reflection.Emit;
using System.Windows.Controls.Primitives;
using LanbeLio.Client;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Helper;
using FENDALIO.Utilities.Enums;
using FENDALIO.SystemConfiguration;
using VBA =Microsoft.Office.Interop.Excel;

namespace LanbeLio.Client.IntegrationTestsHarness {
  public class IntegrationTestSettings {
    public bool IsIntegrationTestsEnabled { get; set; }
    public bool ShowResultsInVisualStudio { get; set; }
    /// <summary>
    /// The loader compares this with the running plugin type, and tests start only on a match.
    /// </summary>
    public OfficeApplicationId OfficeApplication { get; set; }
    public bool EnableComWrapperDebugStatistics { get; set; }
    public MsoVersion OfficeVersion { get; set; }
    public string Tags { get; set; }

    [XmlIgnore]
    public FileInfo IntegrationTestsSourceDirectory { get; set; }

    [XmlElement("IntegrationTestsSourceDirectory")]
    public string IntegrationTestsSourceDirectoryString {
      // Serializing needs this path set, because the getter reads FullName from a FileInfo that
      // stays null until it is assigned.
      get { return IntegrationTestsSourceDirectory.FullName; }
      // The FileInfo constructor rejects a null or empty value, so an empty element makes
      // deserialization fail.
      set { IntegrationTestsSourceDirectory = new FileInfo(value); }
    }

    [XmlIgnore]
    public FileInfo IntegrationTestsResultsDirectory { get; set; }

    [XmlElement("IntegrationTestsResultsDirectory")]
    public string IntegrationTestsResultsDirectoryString {
      get { return IntegrationTestsResultsDirectory.FullName; }
      set { IntegrationTestsResultsDirectory = new FileInfo(value); }
    }

    [XmlIgnore]
    public FileInfo IntegrationTestHarnessAssembly { get; set; }

    [XmlElement("IntegrationTestHarnessAssembly")]
    public string IntegrationTestHarnessAssemblyString {
      get { return IntegrationTestHarnessAssembly.FullName; }
      set { IntegrationTestHarnessAssembly = new FileInfo(value); }
    }

    [XmlIgnore]
    public FileInfo IntegrationTestsAssembly { get; set; }

    [XmlElement("IntegrationTestsAssembly")]
    public string IntegrationTestsAssemblyString {
      get { return IntegrationTestsAssembly.FullName; }
      set { IntegrationTestsAssembly = new FileInfo(value); }
    }
  }
}
