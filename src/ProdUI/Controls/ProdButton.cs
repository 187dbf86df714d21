/*
 * Clicks the control found by id through Prod.Click and, on success, logs "Click on" plus the id.
 */
namespace ProdUI.Controls
{
    public class ProdButton : ProdControl
    {
        public ProdButton(ProdWindow window, string id) : base(window, id)
        {
        }

        public void Click()
        {
            Act("Click", () => Prod.Click(Element));
        }
    }
}
