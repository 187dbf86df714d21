// Stand-in for UI Automation; see AutomationElement.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Windows.Automation
{
    public class AutomationElementCollection : ReadOnlyCollection<AutomationElement>
    {
        internal AutomationElementCollection(IList<AutomationElement> elements) : base(elements)
        {
        }
    }
}
