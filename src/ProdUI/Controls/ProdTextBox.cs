/*
 * Sets a text box's value through the Value pattern and checks that reading it back gives exactly
 * the text, so a control that stores other text fails with ProdVerificationException.
 */
using System.Windows.Automation;

namespace ProdUI.Controls
{
    public class ProdTextBox : ProdControl
    {
        public ProdTextBox(ProdWindow window, string id) : base(window, id)
        {
        }

        public void SetText(string text)
        {
            Act("SetText " + text, () =>
            {
                ((ValuePattern)Element.GetCurrentPattern(ValuePattern.Pattern)).SetValue(text);
                return (string)Element.GetCurrentPropertyValue(ValuePattern.ValueProperty) == text;
            });
        }
    }
}
