// Stand-in for UI Automation.
namespace System.Windows.Automation
{
    public class ValuePattern : BasePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(typeof(ValuePattern));
        public static readonly AutomationProperty ValueProperty = new AutomationProperty("Value");

        /// <summary>
        /// Sets even a read-only text box, where UI Automation throws InvalidOperationException.
        /// </summary>
        public void SetValue(string value)
        {
            Element.Send("SetValue", value);
        }
    }
}
