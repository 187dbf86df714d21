/*
 * Drives the WPF example application through ProdUI automation. It starts the executable, waits
 * for its main window, binds wrapper objects to named controls, and then selects, types, toggles
 * and clicks them in a fixed order. InitControls must run first, because Main uses the static
 * fields it fills. Combo box items are logged through a separately loaded session.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;

using ProdUI.Controls;
using ProdUI.Exceptions;
using ProdUI.Session;
using ProdUI.Session.Logging;

namespace WpfExampleProd
{
    class Program
    {
        #region Fields
        static IntPtr windowHand;
        static ProdWindow window;
        static ProdRadioButton yes;
        static ProdTextBox text;
        static ProdCheckBox c1;
        static ProdWpfListBox l1;
        static ProdWpfListBox l2;
        static ProdWpfButton butAdd;
        static ProdWpfComboBox cbo;
        #endregion

        static void Main(string[] args)
        {
            ProdSessionManager manager = new ProdSessionManager("testA.ses");

            //load
            ProdSession old = ProdSession.Load("testA.ses");

            //process to start
            Process.Start("WpfExample.exe");

            // A ProdOperationException from any step skips the steps after it and only writes its
            // message to debug output.
            try
            {
                //window, controls
                InitControls(manager);

                yes.Select();
                text.SetText("hi");
                c1.ToggleCheckState();
                // Index 0 selects the first entry, while the next line selects an entry by its
                // text.
                l1.SetSelectedItem(0);
                l2.SetSelectedItem("File C");

                //by proxy
                Prod.Click(window, "RdoNo");

                //get all items
                Collection<object> all = cbo.GetItems();
                foreach(object item in all)
                {
                    old.LogEntry("Item: " + item, LoggingLevel.Verbose);
                }

                // Index 1 picks the second city in the combo box.
                cbo.SetSelectedItem(1);

                butAdd.Click();
            }
            catch (ProdOperationException pe)
            {
                Debug.WriteLine(pe.Message);
            }
        }

        private static void InitControls(ProdSessionManager session)
        {
            // Waits for MainWindow, with a limit of 5, before the wrappers below are bound to it.
            windowHand = Prod.WinWaitExists("MainWindow", 5);
            window = new ProdWindow("MainWindow", session);
            yes = new ProdRadioButton(window, "RdoYes");
            text = new ProdTextBox(window, "textBox1");
            c1 = new ProdCheckBox(window, "one");
            l1 = new ProdWpfListBox(window, "LstNames");
            l2 = new ProdWpfListBox(window, "LvFiles");
            butAdd = new ProdWpfButton(window, "Add");
            cbo = new ProdWpfComboBox(window, "CboCities");
        }
    }
}
