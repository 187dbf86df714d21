/*
 * Finds windows and controls through UI Automation, waits by polling, and runs each logged action
 * through Act. Act runs the action's check. It turns an InvalidOperationException into
 * ProdOperationException and a false check into ProdVerificationException, and it logs at Verbose
 * only after success. Windows and controls are handed out as native handles read from
 * NativeWindowHandle.
 */
using System;
using System.Threading;
using System.Windows.Automation;
using ProdUI.Exceptions;
using ProdUI.Session;
using ProdUI.Session.Logging;

namespace ProdUI.Controls
{
    public static class Prod
    {
        /// <summary>
        /// Polls the desktop's top-level children for one whose Name is title, for up to the given
        /// seconds. If none appears, it throws ProdOperationException before anything is logged.
        /// </summary>
        public static IntPtr WinWaitExists(string title, int seconds)
        {
            AutomationElement window = null;
            if (!Wait(() => (window = AutomationElement.RootElement.FindFirst(TreeScope.Children,
                new PropertyCondition(AutomationElement.NameProperty, title))) != null, seconds))
            {
                throw new ProdOperationException("No window " + title);
            }
            // A check that is always true makes Act only log that the window was found.
            Act(null, "Window " + title, () => true);
            return Handle(window);
        }

        public static void TimeDelay(double seconds)
        {
            Thread.Sleep(TimeSpan.FromSeconds(seconds));
        }

        public static void Click(IntPtr control)
        {
            Act(null, "Click " + control, () => Click(AutomationElement.FromHandle(control)));
        }

        public static void Click(ProdWindow window, string id)
        {
            // Find runs inside the check, so a missing control's ProdOperationException passes
            // straight through Act, which catches only InvalidOperationException.
            Act(window.Manager, "Click " + id, () => Click(Find(window.Element, id)));
        }

        public static IntPtr GetControlHandle(IntPtr window, string id)
        {
            return Handle(Find(AutomationElement.FromHandle(window), id));
        }

        /// <summary>
        /// Returns false on timeout instead of throwing, and logs nothing.
        /// </summary>
        public static bool ControlWaitReady(ProdControl control, int seconds)
        {
            return Wait(() => (bool)control.Element.GetCurrentPropertyValue(AutomationElement.IsEnabledProperty), seconds);
        }

        internal static AutomationElement Find(AutomationElement window, string id)
        {
            AutomationElement control = window.FindFirst(TreeScope.Descendants, new PropertyCondition(AutomationElement.AutomationIdProperty, id));
            if (control == null)
            {
                throw new ProdOperationException("No control " + id);
            }
            return control;
        }

        // A radio button, which can't be invoked, is selected
        internal static bool Click(AutomationElement element)
        {
            // A successful Invoke counts as done without reading anything back. An
            // InvalidOperationException from getting or calling the pattern leads to selecting
            // instead.
            try
            {
                ((InvokePattern)element.GetCurrentPattern(InvokePattern.Pattern)).Invoke();
                return true;
            }
            catch (InvalidOperationException)
            {
                return Select(element);
            }
        }

        internal static bool Select(AutomationElement element)
        {
            ((SelectionItemPattern)element.GetCurrentPattern(SelectionItemPattern.Pattern)).Select();
            // Reading IsSelected back gives Act a real check that the selection took.
            return (bool)element.GetCurrentPropertyValue(SelectionItemPattern.IsSelectedProperty);
        }

        // An action on no window is logged to the latest session
        internal static void Act(ProdSessionManager manager, string action, Func<bool> verified)
        {
            try
            {
                // The check runs first, and any failure throws before the log line, so only
                // actions that took are logged.
                if (!verified())
                {
                    throw new ProdVerificationException(action + " did not take");
                }
            }
            catch (InvalidOperationException e)
            {
                throw new ProdOperationException(action + ": " + e.Message);
            }
            manager = manager ?? ProdSessionManager.Latest;
            if (manager != null)
            {
                manager.Session.LogEntry(action, LoggingLevel.Verbose);
            }
        }

        private static bool Wait(Func<bool> ready, int seconds)
        {
            // ready is tested before the deadline, so a condition that is already true succeeds
            // even with 0 seconds. Otherwise it retries every 100 ms, about ten tries in 1 second.
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !ready(); Thread.Sleep(100))
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
            }
            return true;
        }

        private static IntPtr Handle(AutomationElement element)
        {
            return new IntPtr((int)element.GetCurrentPropertyValue(AutomationElement.NativeWindowHandleProperty));
        }
    }
}
