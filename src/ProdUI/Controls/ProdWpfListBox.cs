/*
 * Adds nothing to ProdListBox; its items are read and selected the same way.
 */
namespace ProdUI.Controls
{
    public class ProdWpfListBox : ProdListBox
    {
        public ProdWpfListBox(ProdWindow window, string id) : base(window, id)
        {
        }
    }
}
