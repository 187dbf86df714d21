// Stand-in for UI Automation.
namespace System.Windows.Automation
{
    public class PropertyCondition : Condition
    {
        public PropertyCondition(AutomationProperty property, object value)
        {
            Property = property.Name;
            // Keeps only the value's text, so matching compares strings, while UI Automation
            // compares typed values.
            Value = value.ToString();
        }
    }
}
