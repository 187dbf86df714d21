/*
 * Reads and selects a list's items, which are the element's direct children, named by their Name
 * property. Selecting by text first turns the text into an index through GetItems. The children
 * are fetched again inside the check, and an index with no item throws ProdOperationException
 * through Act.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Automation;
using ProdUI.Exceptions;

namespace ProdUI.Controls
{
    public class ProdListBox : ProdControl
    {
        public ProdListBox(ProdWindow window, string id) : base(window, id)
        {
        }

        public Collection<object> GetItems()
        {
            return new Collection<object>(Items().Select(item => item.GetCurrentPropertyValue(AutomationElement.NameProperty)).ToList());
        }

        public void SetSelectedItem(int index)
        {
            Select(index, index);
        }

        public void SetSelectedItem(string text)
        {
            // Text that is absent gives IndexOf -1, which matches no item; with duplicate texts
            // the first one is chosen.
            Select(text, GetItems().IndexOf(text));
        }

        private void Select(object item, int index)
        {
            Act("SetSelectedItem " + item, () =>
            {
                AutomationElement found = Items().ElementAtOrDefault(index);
                if (found == null)
                {
                    throw new ProdOperationException("No item " + item);
                }
                return Prod.Select(found);
            });
        }

        private IEnumerable<AutomationElement> Items()
        {
            return Element.FindAll(TreeScope.Children, Condition.TrueCondition).Cast<AutomationElement>();
        }
    }
}
