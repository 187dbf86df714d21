// Stand-in for UI Automation; see AutomationElement.
namespace System.Windows.Automation
{
    public class InvokePattern : BasePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(typeof(InvokePattern));

        public void Invoke()
        {
            Element.Send("Invoke");
        }
    }
}
