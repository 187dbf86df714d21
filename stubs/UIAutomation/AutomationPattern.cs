// Stand-in for UI Automation.
namespace System.Windows.Automation
{
    /// <summary>
    /// Lacks the Id and ProgrammaticName of UI Automation's patterns.
    /// </summary>
    public class AutomationPattern
    {
        internal readonly Type Type;

        internal AutomationPattern(Type type)
        {
            Type = type;
        }
    }
}
