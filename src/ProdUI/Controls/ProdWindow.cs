/*
 * Holds a window's automation element and the session manager its controls log to. When built from
 * a title it waits 0 seconds, so the window must already exist or ProdOperationException is
 * thrown. Close counts as done once the Window pattern's Close call returns.
 */
using System;
using System.Windows.Automation;
using ProdUI.Session;

namespace ProdUI.Controls
{
    public class ProdWindow
    {
        internal readonly AutomationElement Element;
        internal readonly ProdSessionManager Manager;

        public ProdWindow(IntPtr handle, ProdSessionManager session)
        {
            Element = AutomationElement.FromHandle(handle);
            Manager = session;
        }

        public ProdWindow(string title, ProdSessionManager session) : this(Prod.WinWaitExists(title, 0), session)
        {
        }

        public void Close()
        {
            Prod.Act(Manager, "Close window", () =>
            {
                ((WindowPattern)Element.GetCurrentPattern(WindowPattern.Pattern)).Close();
                return true;
            });
        }
    }
}
