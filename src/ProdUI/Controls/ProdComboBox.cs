/*
 * Handles a combo box exactly as ProdListBox does, through its child items.
 */
namespace ProdUI.Controls
{
    public class ProdComboBox : ProdListBox
    {
        public ProdComboBox(ProdWindow window, string id) : base(window, id)
        {
        }
    }
}
