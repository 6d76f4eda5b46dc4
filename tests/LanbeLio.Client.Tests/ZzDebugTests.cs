using System; using System.IO; using System.Reflection; using System.Threading; using System.Diagnostics; using System.Drawing; using System.Collections.Generic;
using LanbeLio.Client.Windows; using LanbeLio.Client.Native; using WinApiStub; using FENDALIO.Utilities.Helper; using Xunit; using Xunit.Abstractions;
namespace LanbeLio.Client.Tests {
public class ZzDebugTests {
  private readonly ITestOutputHelper _o; public ZzDebugTests(ITestOutputHelper o) { _o = o; }
  void Run(string name, Action a) {
    Exception err = null; var t = new Thread(() => { try { a(); } catch (Exception e) { err = e; } }); t.Start(); t.Join();
    var fsw = (FileSystemWatcher)typeof(ClipboardChainRepairer).GetField("s_fileWatcher", BindingFlags.Static|BindingFlags.NonPublic).GetValue(null);
    var changing = typeof(ClipboardChainRepairer).GetField("s_fileWatcherChanging", BindingFlags.Static|BindingFlags.NonPublic).GetValue(null);
    var m = new Mutex(false, "mMELMEFENClipboardChainLock"); bool mfree = false; try { mfree = m.WaitOne(0); if (mfree) m.ReleaseMutex(); } catch (Exception e) { _o.WriteLine("mutex " + e.GetType().Name); }
    var s = new Semaphore(1, 1, "sMELMEFENClipboardChainLock"); bool sfree = s.WaitOne(0); if (sfree) s.Release();
    _o.WriteLine("{0}: {1} | fsw enabled {2} changing {3} mutexFree {4} semFree {5}", name, err == null ? "ok" : err.GetType().Name + " " + err.Message.Split('\n')[0], fsw?.EnableRaisingEvents, changing, mfree, sfree);
  }
  [Fact] public void Dbg() {
    var c = new ClipboardTests();
    Run("repair", c.ChainRepairer_RepairsTheChain_WhenAViewerWindowIsGone);
    Run("writes", c.ChainRepairer_WritesTheChainToItsFile_AndReadsTheChainAnotherProcessWrote);
    Run("copy", c.Copy_RaisesClipboardChangedOnce_ForABurstOfCopies);
    Run("writes", c.ChainRepairer_WritesTheChainToItsFile_AndReadsTheChainAnotherProcessWrote);
    Run("viewer", c.WithoutFormatListeners_TheViewerChainTakesOver_AndPassesMessagesToTheNextViewer);
    Run("writes", c.ChainRepairer_WritesTheChainToItsFile_AndReadsTheChainAnotherProcessWrote);
    Run("wmdestroy", c.WmDestroy_MakesTheNotifierInitializeAgain);
    Run("writes", c.ChainRepairer_WritesTheChainToItsFile_AndReadsTheChainAnotherProcessWrote);
    Run("unreadable", c.ChainRepairer_DropsAnUnreadableFile);
    Run("writes", c.ChainRepairer_WritesTheChainToItsFile_AndReadsTheChainAnotherProcessWrote);
  }
}}
