// Stand-in for UI Automation.
namespace System.Windows.Automation
{
    public enum TreeScope
    {
        Children,
        Descendants
    }
}
