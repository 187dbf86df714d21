// Stand-in for UI Automation.
namespace System.Windows.Automation
{
    /// <summary>
    /// Offers only Close among UI Automation's window pattern members.
    /// </summary>
    public class WindowPattern : BasePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(typeof(WindowPattern));

        public void Close()
        {
            Element.Send("Close");
        }
    }
}
