// Stand-in for UI Automation.
namespace System.Windows.Automation
{
    /// <summary>
    /// Has no FalseCondition, unlike UI Automation's Condition.
    /// </summary>
    public class Condition
    {
        public static readonly Condition TrueCondition = new Condition();
        internal string Property = "", Value = "";
    }
}
