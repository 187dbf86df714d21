// Stand-in for UI Automation.
namespace System.Windows.Automation
{
    /// <summary>
    /// Offers only Select, without UI Automation's AddToSelection and RemoveFromSelection.
    /// </summary>
    public class SelectionItemPattern : BasePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(typeof(SelectionItemPattern));
        public static readonly AutomationProperty IsSelectedProperty = new AutomationProperty("IsSelected", value => bool.Parse(value));

        public void Select()
        {
            Element.Send("Select");
        }
    }
}
