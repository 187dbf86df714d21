/*
 * Adds nothing to ProdComboBox; its items are read and selected as a list's are.
 */
namespace ProdUI.Controls
{
    public class ProdWpfComboBox : ProdComboBox
    {
        public ProdWpfComboBox(ProdWindow window, string id) : base(window, id)
        {
        }
    }
}
