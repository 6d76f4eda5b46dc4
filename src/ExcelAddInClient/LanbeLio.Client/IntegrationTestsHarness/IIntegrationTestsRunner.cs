using System.Security;
using System.Xml.Serialization;
using System.Web.Services.Description;
using System.Reflection.Emit;
using System.Windows.Controls.Primitives;
using LanbeLio.Client;

namespace LanbeLio.Client.IntegrationTestsHarness {
  public interface IIntegrationTestsRunner {
    void Run(IntegrationTestSettings settings);
  }
}
