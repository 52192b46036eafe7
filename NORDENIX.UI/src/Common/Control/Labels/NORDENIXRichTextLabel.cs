namespace NORDENIX.UI.Common.Control.Labels
{
    /// <summary>
    /// A read-only rich text box used as a wrapping label.
    /// </summary>
    public class NORDENIXRichTextLabel : RichTextBox
    {
        public NORDENIXRichTextLabel()
        {
            ReadOnly = true;
            TabStop = false;
            BorderStyle = BorderStyle.None;
        }
    }
}
