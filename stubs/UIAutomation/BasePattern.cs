// Stand-in for UI Automation.
namespace System.Windows.Automation
{
    public class BasePattern
    {
        internal AutomationElement Element;
    }
}
