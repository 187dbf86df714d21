// Stand-in for UI Automation; see AutomationElement.
namespace System.Windows.Automation
{
    public class BasePattern
    {
        internal AutomationElement Element;
    }
}
