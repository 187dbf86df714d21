/*
 * Drives a running Windows Forms program through ProdUI: it starts the executable, waits for the
 * window found by "Form1", wraps its controls, then clicks, selects and types into them in a fixed
 * order. The controls live in static fields that InitControls fills before Main uses them. Any
 * ProdOperationException or ProdVerificationException ends the run and is shown in a message box.
 */
using System;
using System.Windows.Forms;
using ProdUI.Controls;
using ProdUI.Exceptions;
using ProdUI.Session;
using ProdUI.Session.Logging;

namespace FormsExampleProd {
    class Program {
        private static IntPtr _windowHand;
        private static ProdWindow _window;
        private static ProdCheckBox _checkOne;
        private static ProdButton _addButton;
        private static ProdButton _button1;
        private static ProdTextBox _text;
        private static ProdListBox _lb;
        private static ProdRadioButton _yes;
        private static ProdComboBox _combo;

        static void Main(string[] args) {
            // Both objects read the same session file, but only the manager reaches the window
            // wrappers; the loaded session just receives the closing log entry.
            ProdSessionManager session = new ProdSessionManager("testA.ses");
            ProdSession loadedSession = ProdSession.Load("testA.ses");
            System.Diagnostics.Process.Start(@"FormsExample.exe");

            try {
                InitControls(session);
                _button1.Click();

                // The window opened by button1 is closed through its own "Close" control handle.
                var dlgHand = Prod.WinWaitExists("Form2", 5);
                Prod.TimeDelay(3);
                Prod.Click(Prod.GetControlHandle(dlgHand, "Close"));

                _lb.SetSelectedItem(2);
                _checkOne.SetCheckState(0);
                _yes.Select();
                _text.SetText("Alice");
                // If the button never becomes ready, the click is skipped without an error.
                if (Prod.ControlWaitReady(_addButton, 3)) _addButton.Click();
                _combo.SetSelectedItem("Iowa");
                Prod.TimeDelay(3.5);
                loadedSession.LogEntry("Session Ended", LoggingLevel.Info);
                _window.Close();
            } catch (ProdOperationException e) {
                MessageBox.Show(e.Message);
            } catch (ProdVerificationException e){
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// The window wrapper is built first because every control wrapper is looked up through it
        /// by name.
        /// </summary>
        private static void InitControls(ProdSessionManager session) {
            _windowHand = Prod.WinWaitExists("Form1", 5);
            _window = new ProdWindow(_windowHand, session);
            _checkOne = new ProdCheckBox(_window, "ChkOne");
            _addButton = new ProdButton(_window, "CmdAddName");
            _button1 = new ProdButton(_window, "button1");
            _text = new ProdTextBox(_window, "TxtAddItem");
            _lb = new ProdListBox(_window, "LstNames");
            _yes = new ProdRadioButton(_window, "RdoYes");
            _combo = new ProdComboBox(_window, "CboStates");
        }
    }
}
