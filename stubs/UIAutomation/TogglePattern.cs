// Stand-in for UI Automation.
namespace System.Windows.Automation
{
    public class TogglePattern : BasePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(typeof(TogglePattern));
        /// <summary>
        /// An answer of 2 has no named ToggleState here; UI Automation names it Indeterminate.
        /// </summary>
        public static readonly AutomationProperty ToggleStateProperty = new AutomationProperty("ToggleState", value => (ToggleState)int.Parse(value));

        public void Toggle()
        {
            Element.Send("Toggle");
        }
    }
}
