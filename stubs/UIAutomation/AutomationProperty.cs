// Stand-in for UI Automation.
namespace System.Windows.Automation
{
    /// <summary>
    /// Lacks the Id and ProgrammaticName that UI Automation's properties have.
    /// </summary>
    public class AutomationProperty
    {
        internal readonly string Name;
        internal readonly Func<string, object> Parse;

        internal AutomationProperty(string name, Func<string, object> parse = null)
        {
            Name = name;
            Parse = parse ?? (value => value);
        }
    }
}
