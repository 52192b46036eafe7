/*
 * A WinForms user control pairs a RichTextBox with a toolstrip of font-family and size pickers, a
 * colour button, bold, italic and underline toggles, and alignment buttons. The pickers and
 * toggles build a new Font from the current family, size and style and apply it to the selection
 * through assignFont. assignFont also remembers that font in _font. _fontStyle carries the last
 * style so that later family or size picks keep it. Exceptions from font construction are
 * swallowed, so a failed change leaves the selection as it was.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORDENIX.UI.Common.Control
{
    public class NORDENIXRichTextBox : UserControl
    {
        public NORDENIXRichTextBox()
        {
            InitializeComponent();
            // Order matters: the families are filled first, so selecting the default family fires
            // its handler while no size is selected, and nothing is applied. Selecting "10" next
            // then applies that family at size 10.
            ProcessFonts(cboFont);
            ProcessFontSizes(cboFontSize);
            // The handlers fired above already used the field's default value, which is
            // FontStyle.Regular.
            _fontStyle = FontStyle.Regular;
        }

        /// <summary>
        /// Only names are stored, so the setters below select families by string.
        /// </summary>
        private void ProcessFonts(ToolStripComboBox cbo)
        {
            foreach (var font in FontFamily.Families)
            {
                cbo.Items.Add(font.Name);
            }
            cbo.SelectedItem = "Microsoft Sans Serif";
        }

        private void ProcessFontSizes(ToolStripComboBox cbo)
        {
            foreach (var t in fontNumbers)
            {
                cbo.Items.Add(t.ToString());
            }
            cbo.SelectedItem = "10";
        }

        /// <summary>
        /// Returns the inner control itself, so callers read and change its text and formatting
        /// directly.
        /// </summary>
        public RichTextBox RichTextBoxValue
        {
            get {            return rtxtForm;            }
        }

        public Font RichTextFont
        {
            get { return rtxtForm.Font; }
            // The style is stored first because the two SelectedItem assignments fire the picker
            // handlers, which rebuild fonts with _fontStyle. Entries are matched by their string
            // form, so a size such as 12 selects "12".
            set
            {
                _fontStyle = value.Style;
                cboFont.SelectedItem = value.FontFamily.Name;
                cboFontSize.SelectedItem = value.Size.ToString();
                rtxtForm.SelectionFont = value;
                _font = value;
            }
        }

        /// <summary>
        /// The fallback font is kept for ChangeFontStyle when the selection has no single font.
        /// </summary>
        private void assignFont(Font ft)
        {
            rtxtForm.SelectionFont = ft;
            _font = ft;
        }

        private void cboFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboFont.Text != null)
            {

                try
                {
                    // SelectedItem is null when no size is chosen, and Convert.ToSingle turns null
                    // into 0, which the check below rejects.
                    var fontSize = Convert.ToSingle(cboFontSize.SelectedItem);

                    if (fontSize > 0)
                    {
                        // A family that cannot render the requested style makes this constructor
                        // throw, and the empty catch keeps the current font.
                        var fontyle = new Font(cboFont.Text, fontSize, _fontStyle);
                        assignFont(fontyle);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void cboFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no listed size is selected.
            if (cboFontSize.SelectedIndex >= 0)
            {
                try
                {
                    var size = Convert.ToSingle(cboFontSize.SelectedItem);
                    var fonty = new Font(cboFont.Text, size, _fontStyle);
                    assignFont(fonty);
                }
                catch (Exception)
                {

                }
            }
        }

        private void btnColour_Click(object sender, EventArgs e)
        {
            // Colour is set on the selection only and is not tracked, so later font changes leave
            // it alone.
            if (cdHeader.ShowDialog() == DialogResult.OK)
                rtxtForm.SelectionColor = cdHeader.Color;
        }

        private void btnBold_Click(object sender, EventArgs e)
        {
            ChangeFontStyle("bold");
        }

        private void btnItalic_Click(object sender, EventArgs e)
        {
            ChangeFontStyle("italic");
        }

        private void btnUnderline_Click(object sender, EventArgs e)
        {
            ChangeFontStyle("underline");
        }

        /// <summary>
        /// Toggles one flag and keeps the other two. Example: the font is Bold|Underline and the
        /// choice is "italic". Italic is off, so the style becomes Italic; Bold is on, so XOR adds
        /// it; Underline adds the same way, giving Bold|Italic|Underline. Any other string acts as
        /// "underline".
        /// </summary>
        private void ChangeFontStyle(string choice)
        {
            try
            {
                var fontStyle_ = FontStyle.Regular;
                Font ft_;
                if (rtxtForm.SelectionFont != null)
                {
                    // SelectionFont is null when the selection spans several fonts. In that case
                    // the last assigned font is used. If none has been assigned yet, the next
                    // access throws into the empty catch.
                    ft_ = rtxtForm.SelectionFont;
                }
                else
                {
                    ft_ = _font;
                }
                switch (choice)
                {
                    case "bold":
                        fontStyle_ = ft_.Bold ? FontStyle.Regular : FontStyle.Bold;
                        fontStyle_ = ft_.Italic
                                        ? (fontStyle_ ^ FontStyle.Italic)
                                        : fontStyle_;
                        fontStyle_ = ft_.Underline
                                        ? (fontStyle_ ^ FontStyle.Underline)
                                        : fontStyle_;
                        break;
                    case "italic":
                        fontStyle_ = ft_.Italic ? FontStyle.Regular : FontStyle.Italic;
                        fontStyle_ = ft_.Bold
                                     ? (fontStyle_ ^ FontStyle.Bold)
                                     : fontStyle_;
                        fontStyle_ = ft_.Underline
                                        ? (fontStyle_ ^ FontStyle.Underline)
                                        : fontStyle_;
                        break;
                    case "underline":
                    default:
                        fontStyle_ = ft_.Underline ? FontStyle.Regular : FontStyle.Underline;
                        fontStyle_ = ft_.Bold
                                     ? (fontStyle_ ^ FontStyle.Bold)
                                     : fontStyle_;
                        fontStyle_ = ft_.Italic
                                        ? (fontStyle_ ^ FontStyle.Italic)
                                        : fontStyle_;
                        break;
                }
                // The new font keeps the source family and size. Its style is saved so that later
                // family or size picks keep it.
                var ft = new Font(ft_.FontFamily, ft_.Size, fontStyle_);
                _fontStyle = fontStyle_;
                assignFont(ft);
            }
            catch
            {
            }
        }

        private void btnAlignLeft_Click(object sender, EventArgs e)
        {
            rtxtForm.SelectionAlignment = HorizontalAlignment.Left;
        }

        private void btnAlignCEnter_Click(object sender, EventArgs e)
        {
            rtxtForm.SelectionAlignment = HorizontalAlignment.Center;
        }

        private void btnAlignRight_Click(object sender, EventArgs e)
        {
            rtxtForm.SelectionAlignment = HorizontalAlignment.Right;
        }

        /// <summary>
        /// Draws a one-pixel light grey frame just outside each combo box on the toolstrip.
        /// </summary>
        private void toolStrip1_Paint(object sender, PaintEventArgs e)
        {
            foreach (var item in toolStrip1.Items)
            {
                var comboBox = item as ToolStripComboBox;
                if (comboBox != null)
                {
                    var rectangle = new Rectangle(comboBox.ComboBox.Location.X - 1, comboBox.ComboBox.Location.Y - 1,
                            comboBox.ComboBox.Size.Width + 1, comboBox.ComboBox.Size.Height + 1);
                    using (var pen = new Pen(Color.FromArgb(222, 222, 222)))
                    {
                        e.Graphics.DrawRectangle(pen, rectangle);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Holds the style applied whenever the family or size picker changes.
        /// </summary>
        private FontStyle _fontStyle;
        /// <summary>
        /// Holds the last font given to the selection.
        /// </summary>
        private Font _font;

        #region Component Designer generated code
        /// <summary>
        /// Lists the font sizes offered by the size picker. The Font constructor used here reads
        /// them as points, and they are added to the picker as strings.
        /// </summary>
        private float[] fontNumbers =
            new float[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };
        private IContainer components = null;
        private ToolStrip toolStrip1;
        private RichTextBox rtxtForm;
        private ToolStripButton btnBold;
        private ToolStripButton btnItalic;
        private ToolStripButton btnUnderline;
        private ToolStripButton btnAlignLeft;
        private ToolStripButton btnAlignCEnter;
        private ToolStripButton btnAlignRight;
        private ToolStripButton btnColour;
        private ColorDialog cdHeader;
        private ToolStripComboBox cboFont;
        private ToolStripComboBox cboFontSize;
        private ToolStripLabel lblA;

        /// <summary>
        /// The grey borderPanel's one-pixel padding shows as a border around the white
        /// paddingPanel, which holds the editor filling it. borderPanel is added before the
        /// toolstrip so that the toolstrip docks first and the filled panel takes the remaining
        /// space.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.lblA = new System.Windows.Forms.ToolStripLabel();
            this.cboFont = new System.Windows.Forms.ToolStripComboBox();
            this.cboFontSize = new System.Windows.Forms.ToolStripComboBox();
            this.btnColour = new System.Windows.Forms.ToolStripButton();
            this.btnBold = new System.Windows.Forms.ToolStripButton();
            this.btnItalic = new System.Windows.Forms.ToolStripButton();
            this.btnUnderline = new System.Windows.Forms.ToolStripButton();
            this.btnAlignLeft = new System.Windows.Forms.ToolStripButton();
            this.btnAlignCEnter = new System.Windows.Forms.ToolStripButton();
            this.btnAlignRight = new System.Windows.Forms.ToolStripButton();
            this.rtxtForm = new System.Windows.Forms.RichTextBox();
            this.cdHeader = new System.Windows.Forms.ColorDialog();
            this.borderPanel = new System.Windows.Forms.Panel();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            this.borderPanel.SuspendLayout();
            this.paddingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblA,
            this.cboFont,
            this.cboFontSize,
            this.btnColour,
            this.btnBold,
            this.btnItalic,
            this.btnUnderline,
            this.btnAlignLeft,
            this.btnAlignCEnter,
            this.btnAlignRight});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(601, 37);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStrip1_Paint);
            // 
            // lblA
            // 
            this.lblA.AutoSize = false;
            this.lblA.Image = global::NORDENIX.UI.Properties.Resources.icon_font;
            this.lblA.Margin = new System.Windows.Forms.Padding(0, 1, 4, 2);
            this.lblA.Name = "lblA";
            this.lblA.Size = new System.Drawing.Size(23, 33);
            this.lblA.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // cboFont
            // 
            this.cboFont.DropDownHeight = 100;
            this.cboFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFont.DropDownWidth = 195;
            this.cboFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboFont.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboFont.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.cboFont.IntegralHeight = false;
            this.cboFont.Margin = new System.Windows.Forms.Padding(1, 1, 14, 9);
            this.cboFont.Name = "cboFont";
            this.cboFont.Size = new System.Drawing.Size(233, 27);
            this.cboFont.SelectedIndexChanged += new System.EventHandler(this.cboFont_SelectedIndexChanged);
            // 
            // cboFontSize
            // 
            this.cboFontSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboFontSize.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboFontSize.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.cboFontSize.Margin = new System.Windows.Forms.Padding(1, 1, 8, 9);
            this.cboFontSize.Name = "cboFontSize";
            this.cboFontSize.Size = new System.Drawing.Size(87, 27);
            this.cboFontSize.SelectedIndexChanged += new System.EventHandler(this.cboFontSize_SelectedIndexChanged);
            // 
            // btnColour
            // 
            this.btnColour.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnColour.Image = global::NORDENIX.UI.Properties.Resources.icon_textcolor;
            this.btnColour.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnColour.Margin = new System.Windows.Forms.Padding(0, 1, 6, 2);
            this.btnColour.Name = "btnColour";
            this.btnColour.Size = new System.Drawing.Size(23, 34);
            this.btnColour.Click += new System.EventHandler(this.btnColour_Click);
            // 
            // btnBold
            // 
            this.btnBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBold.Image = global::NORDENIX.UI.Properties.Resources.icon_bold;
            this.btnBold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBold.Margin = new System.Windows.Forms.Padding(0, 1, 6, 2);
            this.btnBold.Name = "btnBold";
            this.btnBold.Size = new System.Drawing.Size(23, 34);
            this.btnBold.Click += new System.EventHandler(this.btnBold_Click);
            // 
            // btnItalic
            // 
            this.btnItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnItalic.Image = global::NORDENIX.UI.Properties.Resources.icon_italic;
            this.btnItalic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnItalic.Margin = new System.Windows.Forms.Padding(0, 1, 6, 2);
            this.btnItalic.Name = "btnItalic";
            this.btnItalic.Size = new System.Drawing.Size(23, 34);
            this.btnItalic.Click += new System.EventHandler(this.btnItalic_Click);
            // 
            // btnUnderline
            // 
            this.btnUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnUnderline.Image = global::NORDENIX.UI.Properties.Resources.icon_underline;
            this.btnUnderline.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUnderline.Margin = new System.Windows.Forms.Padding(0, 1, 6, 2);
            this.btnUnderline.Name = "btnUnderline";
            this.btnUnderline.Size = new System.Drawing.Size(23, 34);
            this.btnUnderline.Click += new System.EventHandler(this.btnUnderline_Click);
            // 
            // btnAlignLeft
            // 
            this.btnAlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAlignLeft.Image = global::NORDENIX.UI.Properties.Resources.icon_leftalign;
            this.btnAlignLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAlignLeft.Margin = new System.Windows.Forms.Padding(0, 1, 4, 2);
            this.btnAlignLeft.Name = "btnAlignLeft";
            this.btnAlignLeft.Size = new System.Drawing.Size(23, 34);
            this.btnAlignLeft.Click += new System.EventHandler(this.btnAlignLeft_Click);
            // 
            // btnAlignCEnter
            // 
            this.btnAlignCEnter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAlignCEnter.Image = global::NORDENIX.UI.Properties.Resources.icon_centeralign;
            this.btnAlignCEnter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAlignCEnter.Margin = new System.Windows.Forms.Padding(0, 1, 4, 2);
            this.btnAlignCEnter.Name = "btnAlignCEnter";
            this.btnAlignCEnter.Size = new System.Drawing.Size(23, 34);
            this.btnAlignCEnter.Click += new System.EventHandler(this.btnAlignCEnter_Click);
            // 
            // btnAlignRight
            // 
            this.btnAlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAlignRight.Image = global::NORDENIX.UI.Properties.Resources.icon_rightalign;
            this.btnAlignRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAlignRight.Name = "btnAlignRight";
            this.btnAlignRight.Size = new System.Drawing.Size(23, 34);
            this.btnAlignRight.Click += new System.EventHandler(this.btnAlignRight_Click);
            // 
            // rtxtForm
            // 
            this.rtxtForm.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxtForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtxtForm.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rtxtForm.Location = new System.Drawing.Point(16, 16);
            this.rtxtForm.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.rtxtForm.Name = "rtxtForm";
            this.rtxtForm.Size = new System.Drawing.Size(567, 102);
            this.rtxtForm.TabIndex = 2;
            this.rtxtForm.Text = "";
            // 
            // borderPanel
            // 
            this.borderPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.borderPanel.Controls.Add(this.paddingPanel);
            this.borderPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.borderPanel.Location = new System.Drawing.Point(0, 37);
            this.borderPanel.Name = "borderPanel";
            this.borderPanel.Padding = new System.Windows.Forms.Padding(1);
            this.borderPanel.Size = new System.Drawing.Size(601, 136);
            this.borderPanel.TabIndex = 3;
            // 
            // paddingPanel
            // 
            this.paddingPanel.BackColor = System.Drawing.Color.White;
            this.paddingPanel.Controls.Add(this.rtxtForm);
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(1, 1);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(16);
            this.paddingPanel.Size = new System.Drawing.Size(599, 134);
            this.paddingPanel.TabIndex = 3;
            // 
            // NORDENIXRichTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.borderPanel);
            this.Controls.Add(this.toolStrip1);
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "NORDENIXRichTextBox";
            this.Size = new System.Drawing.Size(601, 173);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.borderPanel.ResumeLayout(false);
            this.paddingPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Wraps the editor to give it a 16-pixel white margin inside the border panel.
        /// </summary>
        private Panel paddingPanel;
        private Panel borderPanel;
        #endregion
    }
}
