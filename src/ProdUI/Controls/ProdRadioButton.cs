/*
 * Selects the radio button; the action counts only if the button then reports itself selected.
 */
namespace ProdUI.Controls
{
    public class ProdRadioButton : ProdControl
    {
        public ProdRadioButton(ProdWindow window, string id) : base(window, id)
        {
        }

        public void Select()
        {
            Act("Select", () => Prod.Select(Element));
        }
    }
}
