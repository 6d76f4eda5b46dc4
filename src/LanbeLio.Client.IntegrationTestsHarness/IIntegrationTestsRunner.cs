/*
 * Defines the runner contract: the loader casts an instance created by reflection to this
 * interface and passes the settings to Run.
 */
using System.Security;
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
  public interface IIntegrationTestsRunner {
    void Run(IntegrationTestSettings settings);
  }
}
