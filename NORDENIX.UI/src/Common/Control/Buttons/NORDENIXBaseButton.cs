/*
 * Holds one colour triple for the enabled state and one for the disabled state, and repaints the
 * button with the matching triple whenever Enabled changes. The subclasses only pass their colours
 * and font to the constructor.
 */
namespace NORDENIX.UI.Common.Control.Buttons
{
    /// <summary>
    /// Flat button drawn in a fixed colour set: one back, text and border colour when enabled,
    /// another when disabled, and a back colour under the mouse.
    /// </summary>
    public class NORDENIXBaseButton : Button
    {
        private readonly Color enableBackColor, disableBackColor, enableTextColor, disableTextColor, enableBorderColor, disableBorderColor;

        public NORDENIXBaseButton(Color enableBackColor, Color disableBackColor, Color enableTextColor, Color disableTextColor, Color enableBorderColor, Color disableBorderColor, Color mouseOverBackColor, Font font)
        {
            this.enableBackColor = enableBackColor;
            this.disableBackColor = disableBackColor;
            this.enableTextColor = enableTextColor;
            this.disableTextColor = disableTextColor;
            this.enableBorderColor = enableBorderColor;
            this.disableBorderColor = disableBorderColor;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.MouseOverBackColor = mouseOverBackColor;
            Font = font;
            Cursor = Cursors.Hand;
            // Applied once here so that a button starts in the colours of its current Enabled
            // state, before any change event has fired.
            ApplyColors();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // The colours are set before the base class raises EnabledChanged, so handlers of that
            // event already see the new look.
            ApplyColors();
            base.OnEnabledChanged(e);
        }

        private void ApplyColors()
        {
            BackColor = Enabled ? enableBackColor : disableBackColor;
            ForeColor = Enabled ? enableTextColor : disableTextColor;
            FlatAppearance.BorderColor = Enabled ? enableBorderColor : disableBorderColor;
        }
    }
}
