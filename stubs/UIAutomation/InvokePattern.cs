// Stand-in for UI Automation.
namespace System.Windows.Automation
{
    public class InvokePattern : BasePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(typeof(InvokePattern));

        /// <summary>
        /// Sends the request without checking that the element is enabled, where UI Automation
        /// throws ElementNotEnabledException.
        /// </summary>
        public void Invoke()
        {
            Element.Send("Invoke");
        }
    }
}
