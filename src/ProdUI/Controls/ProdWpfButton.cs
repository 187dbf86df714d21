/*
 * Adds nothing to ProdButton; a WPF button is found and clicked the same way.
 */
namespace ProdUI.Controls
{
    public class ProdWpfButton : ProdButton
    {
        public ProdWpfButton(ProdWindow window, string id) : base(window, id)
        {
        }
    }
}
