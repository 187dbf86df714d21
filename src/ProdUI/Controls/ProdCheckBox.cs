/*
 * Brings a check box to a wanted toggle state by toggling at most once and then reading the state
 * back; if the state still differs, Act throws ProdVerificationException. ToggleCheckState aims at
 * On from any state other than On.
 */
using System.Windows.Automation;

namespace ProdUI.Controls
{
    public class ProdCheckBox : ProdControl
    {
        public ProdCheckBox(ProdWindow window, string id) : base(window, id)
        {
        }

        public void SetCheckState(ToggleState state)
        {
            Act("SetCheckState " + state, () =>
            {
                if (State() != state)
                {
                    ((TogglePattern)Element.GetCurrentPattern(TogglePattern.Pattern)).Toggle();
                }
                return State() == state;
            });
        }

        public void ToggleCheckState()
        {
            SetCheckState(State() == ToggleState.On ? ToggleState.Off : ToggleState.On);
        }

        private ToggleState State()
        {
            return (ToggleState)Element.GetCurrentPropertyValue(TogglePattern.ToggleStateProperty);
        }
    }
}
