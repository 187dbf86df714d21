// Stand-in for UI Automation.
using System.Collections;

namespace System.Windows.Automation
{
    /// <summary>
    /// Unlike UI Automation's collection, this one has no public indexer.
    /// </summary>
    public class AutomationElementCollection : ReadOnlyCollectionBase
    {
        internal AutomationElementCollection(ICollection elements)
        {
            InnerList.AddRange(elements);
        }
    }
}
