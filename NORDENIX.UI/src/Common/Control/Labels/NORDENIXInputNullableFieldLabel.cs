namespace NORDENIX.UI.Common.Control.Labels
{
    /// <summary>
    /// Caption of an input field (one that may be left empty), in the forms' dark grey.
    /// </summary>
    public class NORDENIXInputNullableFieldLabel : Label
    {
        public NORDENIXInputNullableFieldLabel()
        {
            ForeColor = Color.FromArgb(54, 54, 54);
        }
    }
}
