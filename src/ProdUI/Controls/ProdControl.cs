/*
 * Base of the control wrappers. It looks up its element by AutomationId among the window's
 * descendants when constructed, throwing ProdOperationException if it is absent, and logs each
 * action as "action on id" to the window's session manager.
 */
using System;
using System.Windows.Automation;

namespace ProdUI.Controls
{
    public class ProdControl
    {
        internal readonly AutomationElement Element;
        private readonly ProdWindow _window;
        private readonly string _id;

        public ProdControl(ProdWindow window, string id)
        {
            _window = window;
            _id = id;
            Element = Prod.Find(window.Element, id);
        }

        protected void Act(string action, Func<bool> verified)
        {
            Prod.Act(_window.Manager, action + " on " + _id, verified);
        }
    }
}
