using System; using System.IO; using System.Reflection; using System.Threading; using System.Diagnostics; using System.Drawing;
using LanbeLio.Client.Windows; using LanbeLio.Client.Native; using WinApiStub; using FENDALIO.Utilities.Helper; using Xunit; using Xunit.Abstractions;
namespace LanbeLio.Client.Tests {
public class ZzDebugTests {
  private readonly ITestOutputHelper _o; public ZzDebugTests(ITestOutputHelper o) { _o = o; }
  [Fact] public void Dbg() {
    WinApiHost.ConnectNativeWindows();
    var n = ClipboardNotifier.Instance;
    User32.SendMessage(EventDispatchingNativeWindow.Instance.Handle, User32.WM_DESTROY, IntPtr.Zero, IntPtr.Zero);
    var r = ClipboardNotifier.Instance;
    var repairer = ClipboardChainRepairer.Default;
    var fsw = (FileSystemWatcher)typeof(ClipboardChainRepairer).GetField("s_fileWatcher", BindingFlags.Static|BindingFlags.NonPublic).GetValue(null);
    _o.WriteLine("fsw {0} enabled {1} path {2}", fsw != null, fsw?.EnableRaisingEvents, fsw?.Path);
    int fired = 0; if (fsw != null) fsw.Changed += (s, e) => Interlocked.Increment(ref fired);
    var file = Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, "clipboardChain.bin");
    File.WriteAllBytes(file, new byte[] {0,0,0,0});
    Thread.Sleep(1000);
    _o.WriteLine("fired {0} enabled {1}", fired, fsw?.EnableRaisingEvents);
  }
}}
