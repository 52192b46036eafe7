namespace NORDENIX.UI.Common.Control.ProgressBars
{
    /// <summary>
    /// Progress bar from 0 to 100.
    /// </summary>
    public class NORDENIXProgressBar : ProgressBar
    {
        public NORDENIXProgressBar()
        {
            Minimum = 0;
            Maximum = 100;
        }
    }
}
