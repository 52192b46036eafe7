namespace NORDENIX.UI.Common.Control.Breadcrumbs
{
    /// <summary>
    /// Title bar of a page: "ParentTitle > MainTitle", or MainTitle alone when there is no parent.
    /// DisplayItemIndices and ParentBaseForm are kept for the page that owns the bar.
    /// </summary>
    public class NORDENIXBreadcrumb : UserControl
    {
        private readonly Label lblTitle = new Label();
        private string mainTitle = "";
        private string parentTitle = "";

        public int[] DisplayItemIndices { get; set; }
        public BaseForm ParentBaseForm { get; set; }
        public string MainTitle { get { return mainTitle; } set { mainTitle = value; UpdateTitle(); } }
        public string ParentTitle { get { return parentTitle; } set { parentTitle = value; UpdateTitle(); } }

        public NORDENIXBreadcrumb()
        {
            lblTitle.Dock = DockStyle.Fill;
            lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            lblTitle.Font = new Font("Segoe UI Semibold", 16, FontStyle.Regular, GraphicsUnit.Pixel);
            lblTitle.ForeColor = Color.FromArgb(54, 54, 54);
            Controls.Add(lblTitle);
        }

        private void UpdateTitle()
        {
            lblTitle.Text = string.IsNullOrEmpty(parentTitle) ? mainTitle : parentTitle + "  >  " + mainTitle;
        }
    }
}
