/*
 * NUnit tests that run the example programs under Mono as separate processes and check what they
 * leave behind. The first checks the session file and log of FormsExampleProd. The second checks
 * the controls of a running FormsExample and the log of an Info session. TearDown kills
 * FormsExample after each test.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Automation;
using NUnit.Framework;
using ProdUI.Controls;
using ProdUI.Exceptions;
using ProdUI.Session;
using ProdUI.Session.Logging;

namespace ProdUI.Tests
{
    [TestFixture]
    public class ProdUITests
    {
        [TearDown]
        public void StopFormsExample()
        {
            // With -f, pkill matches the whole command line, and [.] matches only a literal dot.
            // The sleep gives the killed process a second to go.
            Process.Start("pkill", "-KILL -f FormsExample[.]exe").WaitForExit();
            Thread.Sleep(1000);
        }

        [Test]
        public void FormsExampleProdRunsItsSession()
        {
            // A session file that ProdSessionManager has to create gets Verbose level and a log
            // named after it.
            File.Delete("testA.ses");
            File.Delete("testA.log");
            Process prod = Process.Start("mono", "FormsExampleProd.exe");
            Assert.IsTrue(prod.WaitForExit(60000));
            Assert.AreEqual(0, prod.ExitCode);
            Assert.AreEqual(LoggingLevel.Verbose, ProdSession.Load("testA.ses").Level);
            // (.|\n)* lets the match cross lines, since . does not match a newline.
            StringAssert.IsMatch("Form2(.|\n)*Session Ended", File.ReadAllText("testA.log"));
        }

        // In an Info session: no Verbose entries
        [Test]
        public void CallsOfWpfExampleProdTakeEffect()
        {
            File.WriteAllText("info.ses", "<ProdSession><LogFile>info.log</LogFile><Level>Info</Level></ProdSession>");
            File.Delete("info.log");
            // The example has not started yet, so the 1-second wait fails and throws.
            Assert.Throws<ProdOperationException>(() => Prod.WinWaitExists("Form1", 1));
            Process.Start("mono", "FormsExample.exe");
            var form = Prod.WinWaitExists("Form1", 30);
            ProdWindow window = new ProdWindow("Form1", new ProdSessionManager("info.ses"));
            ProdWpfButton add = new ProdWpfButton(window, "CmdAddName");
            // The test expects CmdAddName not to be enabled within 1 second, before any text has
            // been entered.
            Assert.IsFalse(Prod.ControlWaitReady(add, 1));
            new ProdRadioButton(window, "RdoYes").Select();
            new ProdTextBox(window, "TxtAddItem").SetText("hi");
            new ProdCheckBox(window, "ChkOne").ToggleCheckState();
            ProdWpfListBox names = new ProdWpfListBox(window, "LstNames");
            names.SetSelectedItem(0);
            names.SetSelectedItem("Carol");
            // A radio button can't be invoked, so Prod.Click selects it; the IsSelected assertion
            // on RdoNo checks this.
            Prod.Click(window, "RdoNo");
            new ProdWpfComboBox(window, "CboStates").SetSelectedItem(1);
            add.Click();
            Thread.Sleep(500);
            CollectionAssert.AreEqual(new[] { "Bob", "Carol", "Dave", "hi" }, names.GetItems());
            Assert.IsTrue((bool)AutomationElement.FromHandle(Prod.GetControlHandle(form, "RdoNo")).GetCurrentPropertyValue(SelectionItemPattern.IsSelectedProperty));
            Assert.Throws<ProdOperationException>(() => new ProdButton(window, "Nothing"));
            // Index 4 is past the four items, so ProdListBox's own ProdOperationException passes
            // through Act unchanged.
            Assert.Throws<ProdOperationException>(() => names.SetSelectedItem(4));
            ProdSession.Load("info.ses").LogEntry("kept", LoggingLevel.Info);
            // Every Act logs at Verbose, which an Info session drops, so the only line is the
            // "kept" entry.
            Assert.AreEqual(1, File.ReadAllLines("info.log").Length);
        }
    }
}
