// Stand-in for UI Automation; see AutomationElement.
namespace System.Windows.Automation
{
    public enum TreeScope
    {
        Children,
        Descendants
    }
}
