namespace NORDENIX.UI.Common.Control.Buttons
{
    /// <summary>
    /// Label of the elective pool. SubjectSelectedType numbers the fixed entries of a subject
    /// filter: NoChosenSubject is the first item, "All", where no subject narrows the list.
    /// </summary>
    public class NORDENIXElectivePoolLabel : Label
    {
        public enum SubjectSelectedType
        {
            NoChosenSubject = 0
        }
    }
}
