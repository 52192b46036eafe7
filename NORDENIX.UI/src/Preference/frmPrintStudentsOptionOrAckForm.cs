/*
 * Builds one of two RTF files from the school's option data: a two-language student option form,
 * with an optional page of time blocks, or one acknowledgement receipt page per student. The
 * constructor creates the data-access objects, loads the editable receipt header and footer, and
 * fills the class list. Export copies the current UI choices into an argument list, starts the
 * background worker and shows a modal progress box. The worker calls PrintAckForm or
 * PrintOptionForm, reports progress, and on completion shows the result and closes the box. The
 * option-form builders share state through fields: blockList, blockCount, twoScienceList and
 * buildTable must be set before the table helpers read them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.IO;

using NORDENIX.MODEL.Preparation;
using NORDENIX.MODEL.Main;
using NORDENIX.COMMON;

using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.StudentOptions;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.Main;
using NORDENIX.MODEL.Preference;
using NORDENIX.UI.Common.Control.ProgressBars;

namespace NORDENIX.UI.Preference
{
    public partial class frmPrintStudentsOptionOrAckForm : BaseForm
    {
        /// <summary>
        /// Data-access objects are created once in the constructor and reused by every export; each
        /// builder below queries them again rather than caching results across exports.
        /// </summary>
        StudentParticularBLL _studentParticularBLL;
        StudentSelectedOptionBLL _studentSelectedOptionBLL;
        StudentSelectedCombineOptionBLL _studentSelectedCombineOptionBLL;
        OfferOptionBLL _offerOptionBLL;
        CombineOptionBLL _combimeOptionBLL;
        CombineOptionTreeBLL _combineOptionTreeBLL;
        BlockBLL _blockBLL;
        SubjectGroupBLL _subjectGroupBLL;

        /// <summary>
        /// Each table starts empty and is replaced during an export: offerOptionList by
        /// SurveyFormNoBlocksTable, selectedCombineOptionList by TwoSciSubjectsTable, blockList and
        /// twoScienceList by PrintOptionForm, subjectGroupList by RTFTableSurveyFormWithBlocks.
        /// </summary>
        DataTable offerOptionList;
        DataTable selectedCombineOptionList;
        DataTable blockList;
        DataTable subjectGroupList;
        DataTable twoScienceList;

        /// <summary>
        /// Row count of blockList, set in PrintOptionForm; it sizes the block table so the number
        /// of format placeholders matches the block header row.
        /// </summary>
        int blockCount;

        //ack form constant
        private const string txtTitle = "Acknowledgement Receipt";
        /// <summary>
        /// Header and footer texts used only when the saved template file cannot be loaded at
        /// start-up.
        /// </summary>
        private const string txtHeaderDefault = "This is to acknowledge receipt of your Student Option Form on Elective Subjects. Your selected elective subjects are listed below:\n你的「選修科目選科表」已收訖。你選擇的選修科目如下:";
        private const string txtFooterDefault = "Please check the above listed elective subjects against your copy of Student Option Form on Elective Subjects. For amendments, please contact the General Office in person or before (Date).\n請依照你的「選修科目選科表」副本核對上面所列的選修科目。如需修改，請於（日期）或之前親自與校務處聯絡。";
        /// <summary>
        /// Startup folder of the application, set in InitializeAckFormControls; the header and
        /// footer templates are read from and saved to its Template subfolder.
        /// </summary>
        private string appPath;
        /// <summary>
        /// The template file paths used with LoadFile and SaveFile spell out this same folder name
        /// literally, so a change here must also be made there.
        /// </summary>
        private const string rtfPath = @"\Template\";
        /// <summary>
        /// Replaced at the start of every option-form export; only its Rtf document shell around a
        /// placeholder is used, not any visible content.
        /// </summary>
        private RichTextBox richTextBox = new RichTextBox();
        /// <summary>
        /// Accumulates the raw RTF body of the option form; RTFTableSurveyFormWithBlocks appends to
        /// it directly, so it must be reset before a new document is built.
        /// </summary>
        private StringBuilder buildTable = new StringBuilder();
        /// <summary>
        /// Created for each export in btnExport_Click, updated from ProgressChanged and closed in
        /// RunWorkerCompleted.
        /// </summary>
        private NORDENIXProgressMessageBox progressBox;
        /// <summary>
        /// Student count taken once at construction; it is not refreshed later, so students added
        /// while the form is open do not change it.
        /// </summary>
        private int numStudents;

        /// <summary>
        /// Order matters: controls are created first, the data-access objects next, because
        /// InitializeAckFormControls uses both the rich text boxes and _studentParticularBLL.
        /// </summary>
        public frmPrintStudentsOptionOrAckForm()
        {
            // Must run before anything else here, since later steps set properties on the
            // designer-created controls.
            InitializeComponent();

            _studentParticularBLL = new StudentParticularBLL();
            _studentSelectedOptionBLL = new StudentSelectedOptionBLL();
            _studentSelectedCombineOptionBLL = new StudentSelectedCombineOptionBLL();
            _offerOptionBLL = new OfferOptionBLL();
            _combimeOptionBLL = new CombineOptionBLL();
            _combineOptionTreeBLL = new CombineOptionTreeBLL();
            _blockBLL = new BlockBLL();
            _subjectGroupBLL = new SubjectGroupBLL();

            offerOptionList = new DataTable();
            selectedCombineOptionList = new DataTable();
            blockList = new DataTable();
            subjectGroupList = new DataTable();
            twoScienceList = new DataTable();

            // Depends on _studentParticularBLL having been created just above to count students
            // and list their classes.
            InitializeAckFormControls();

            SetDoubleBuffering();

            // The designer leaves the breadcrumb's parent form null; it can only point at this
            // instance once the instance exists.
            this.nordenixBreadcrumb1.ParentBaseForm = this;
        }

        /// <summary>
        /// Prepares the receipt editor: makes sure the template folder exists, loads the saved
        /// header and footer or falls back to the default texts, and fills the class combo box from
        /// the student list.
        /// </summary>
        private void InitializeAckFormControls()
        {
            appPath = Application.StartupPath;

            // Creating the folder up front lets btnExport_Click save the edited templates without
            // first checking for the folder.
            if (!Directory.Exists(appPath + rtfPath))
            {
                Directory.CreateDirectory(appPath + rtfPath);
            }

            // header
            try
            {
                // LoadFile throws when the file is missing or not readable RTF; the catch below
                // then shows the built-in default text instead, so the editor is never left empty
                // on first use.
                rtxtFormHeader.RichTextBoxValue.LoadFile(appPath + "\\Template\\AckFormHeader.rtf");
                rtxtFormHeader.RichTextFont = new Font("Arial Unicode MS", 10f);
            }
            catch (Exception)
            {
                // Default text replaces whatever the box held, then the font is set just as on the
                // successful path.
                rtxtFormHeader.RichTextBoxValue.Text = txtHeaderDefault;
                rtxtFormHeader.RichTextBoxValue.SelectAll();
                rtxtFormHeader.RichTextFont = new Font("Arial Unicode MS", 10f);
            }

            // footer
            try
            {
                rtxtFormFooter.RichTextBoxValue.LoadFile(appPath + "\\Template\\AckFormFooter.rtf");
                rtxtFormFooter.RichTextFont = new Font("Arial Unicode MS", 10f);
            }
            catch (Exception)
            {
                rtxtFormFooter.RichTextBoxValue.Text = txtFooterDefault;
                rtxtFormFooter.RichTextBoxValue.SelectAll();
                rtxtFormFooter.RichTextFont = new Font("Arial Unicode MS", 10f);
            }

            DataTable dt;
            // All student particulars are fetched once here, both to count students for the
            // receipt check and to collect class names.
            dt = _studentParticularBLL.GetStudentParticulars();
            numStudents = dt.Rows.Count;

            // SortedSet drops repeated class names and keeps them ordered by the default string
            // comparer, so each class appears once, for example rows "3A", "3B", "3A" become "3A",
            // "3B".
            SortedSet<string> data = new SortedSet<string>();
            var classname = from s in dt.AsEnumerable()
                            select s.Field<string>("Class");
            foreach (var s in classname)
            {
                data.Add(s);
            }
            // The combo box starts disabled; chkClass_CheckedChanged enables it, and ProcessAckRTF
            // applies the class filter only when that box was checked.
            cboClass.DataSource = new List<string>(data);
            cboClass.Enabled = false;
        }
        /// <summary>
        /// The form reports that it is never in edit mode; the getter returns false
        /// unconditionally.
        /// </summary>
        protected override bool IsInEditMode
        {
            get
            {
                return false;
            }
        }

        #region Acknowledgement
        /// <summary>
        /// Runs on both checking and unchecking, since a radio button in the group raises
        /// CheckedChanged when it loses its check too; the receipt editor panel is shown only in
        /// receipt mode.
        /// </summary>
        private void rbnAckForm_CheckedChanged(object sender, EventArgs e)
        {
            pnlAckPrintForm.Visible = rbnAckForm.Checked;
            if (rbnAckForm.Checked)
            {
                // Receipts need at least one student; with none, Export is disabled and message
                // Sys0003 is shown. With students present, the button state is left as it was.
                if (numStudents < 1)
                {
                    btnExport.Enabled = false;
                    ShowMessageBox("Sys0003");
                    return;
                }
            }
            else
            {
                // Leaving receipt mode re-enables Export, because the survey forms do not depend
                // on the student list.
                btnExport.Enabled = true;
            }
        }

        /// <summary>
        /// Keeps the combo usable only while the single-class option is on; ProcessAckRTF ignores
        /// the combo text when the box is unchecked.
        /// </summary>
        private void chkClass_CheckedChanged(object sender, EventArgs e)
        {
            cboClass.Enabled = chkClass.Checked;
        }

        /// <summary>
        /// Asks for the output file, saves the receipt templates, checks the file is free, then
        /// runs the export on the background worker behind a modal progress box.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveRTF = new SaveFileDialog();
            saveRTF.Filter = "Rich Text Format (*.rtf)|*.rtf";
            // Nothing happens when the dialog is cancelled.
            if (saveRTF.ShowDialog(this) == DialogResult.OK)
            {
                // In receipt mode the edited header and footer are written back to the template
                // files so they reload next time the form opens; save failures are swallowed so
                // the export still proceeds.
                if (rbnAckForm.Checked)
                {
                    try
                    {
                        rtxtFormHeader.RichTextBoxValue.SaveFile(appPath + "\\Template\\AckFormHeader.rtf");
                    }
                    catch (Exception)
                    { }
                    try
                    {
                        rtxtFormFooter.RichTextBoxValue.SaveFile(appPath + "\\Template\\AckFormFooter.rtf");
                    }
                    catch (Exception)
                    { }
                }
                
                // A file held open elsewhere would make the worker fail when opening it for
                // writing, so this stops early with message Err0012 naming the file.
                if(NORDENIXCommon.CheckIfFileInUse(saveRTF.FileName))
                {
                    ShowMessageBox(new NORDENIXExclamationException("Err0012", new object[] { saveRTF.FileName }));
                    return;
                }

                // The worker must not read these controls itself, so their values are copied here;
                // DoWork reads them back by position 0 to 5, so the order must stay the same in
                // both places.
                List<object> arg = new List<object>() { saveRTF.FileName, rbnAckForm.Checked, cboClass.Text, chkClass.Checked, rtxtFormHeader.RichTextBoxValue.Rtf, rtxtFormFooter.RichTextBoxValue.Rtf };
                // The worker starts before progressBox is assigned; ProgressChanged and
                // RunWorkerCompleted are delivered to the UI thread through its message queue,
                // which is not serviced until ShowDialog below, so progressBox is set before those
                // handlers run.
                this.bgWorkerExportReport.RunWorkerAsync(arg);

                this.progressBox = new NORDENIXProgressMessageBox();
                // The progress title follows the chosen output; with neither receipt nor block
                // form checked, the plain survey form is assumed.
                if (rbnAckForm.Checked)
                {
                    this.progressBox.Text = "Export Acknowledgement Receipt";
                }
                else if (rbnSurveyFormWithBlocks.Checked)
                {
                    this.progressBox.Text = "Export Survey Form with Time Blocks";
                }
                else
                {
                    this.progressBox.Text = "Export Survey Form";
                }

                // ShowDialog blocks this handler until RunWorkerCompleted closes the progress box,
                // so RevealForm runs only after the export ends.
                this.MaskForm();
                this.progressBox.ShowDialog(this);
                this.RevealForm();
            }
        }

        /// <summary>
        /// Unpacks the argument list built in btnExport_Click and calls the matching builder; any
        /// exception thrown here reaches RunWorkerCompleted as e.Error.
        /// </summary>
        private void bgWorkerExportReport_DoWork(object sender, DoWorkEventArgs e)
        {
            List<object> arg = e.Argument as List<object>;
            string tmpFilename = arg[0].ToString();
            bool isAckForm = (bool)arg[1];
            string selectedClass = arg[2].ToString();
            bool classChecked = (bool)arg[3];
            string rtfFormHeader = arg[4].ToString();
            string rtfFormFooter = arg[5].ToString();

            // Receipts use the class filter and the edited header and footer; the option form
            // needs only the file name.
            if (isAckForm)
            {
                PrintAckForm(tmpFilename, selectedClass, classChecked, rtfFormHeader, rtfFormFooter);
            }
            else
            {
                PrintOptionForm(tmpFilename);
            }

            // The builders cap their own progress at 99, so 100 is reported only after the file
            // has been written.
            this.bgWorkerExportReport.ReportProgress(100);
        }
        /// <summary>
        /// Forwards the worker's percentage to the progress box on the UI thread.
        /// </summary>
        private void bgWorkerExportReport_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBox.ReportProgress(e.ProgressPercentage);
        }
        /// <summary>
        /// Marks the progress box complete, shows success message Sys0004 or the error, for example
        /// the Sys0003 exception ProcessAckRTF throws when no student is left after filtering, then
        /// closes the box, which ends ShowDialog in btnExport_Click.
        /// </summary>
        private void bgWorkerExportReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.progressBox.Completed();
            if (e.Error == null)
            {
                ShowMessageBox("Sys0004");
            }
            else
            {
                ShowMessageBox(e.Error);
            }
            // Closing the box returns control to btnExport_Click, which then reveals the form.
            this.progressBox.Close();
        }


        /// <summary>
        /// Passes straight through to ProcessAckRTF.
        /// </summary>
        private void PrintAckForm(string filename, string selectedClass, bool classChecked, string rtfFormHeader, string rtfFormFooter)
        {
            ProcessAckRTF(filename, selectedClass, classChecked, rtfFormHeader, rtfFormFooter);
        }

        /// <summary>
        /// Loads the block list and the type "C" offer options into fields before building;
        /// ProcessOptionFormRTF and TwoSciSubjectsTable read blockCount and the first row of
        /// twoScienceList, so an empty twoScienceList makes Rows[0] throw and the export fails.
        /// </summary>
        private void PrintOptionForm(string filename)
        {
            blockList = _blockBLL.GetBlocks();
            blockCount = blockList.Rows.Count;
            // Only the first row's "Offer" value is consulted later; a value of "true" in any
            // letter case switches on the two-science columns.
            twoScienceList = _offerOptionBLL.GetOfferOptionsByType("C");

            ProcessOptionFormRTF(filename);
        }

        /// <summary>
        /// Builds the option form twice, English then Chinese, into buildTable: a letter page, an
        /// optional block-table page, and the option form page with its signature table. The result
        /// is spliced into a RichTextBox document shell and written to fileName.
        /// </summary>
        private void ProcessOptionFormRTF(string fileName)
        {
            // These texts are the English versions; the second pass of the language loop
            // overwrites them with Chinese ones, so the loop must run English first.
            string sch_name = "XXX Secondary School";
            string date = "(Date)";
            string to = "To: Parents of S3 Students";
            string dear = "Dear Parents,";
            string title_elective = "Choice of Elective Subjects";
            string intro1 = "   \\~This school will offer x elective subjects for students of S4 in the next school year.  Apart from the core subjects (Chinese Language, English Language, Mathematics and Citizenship and Social Development), a student can choose x to y elective subjects.  You are requested to consider seriously your child’s learning ability and interest, and provide guidance to him/ her in choosing elective subjects.";
            string intro2 = "   \\~Before you complete the Student Option Form, please note the following 3 points:";
            string intro2_point1 = "1.  The school will assign elective subjects to a student according to his/ her options as far as possible;";
            string intro2_point2a = "2.  Under the constraints of class size, number of teachers, and school equipment and thus the school may not";
            string intro2_point2b = "   \\~be able to fulfill the options of each student; and";
            string intro2_point3 = "3.  Please complete the Form cautiously.  All Forms submitted to the school cannot be amended.";
            string intro3 = "   \\~Would parents please return the completed forms to the class teacher on or before (date)?  For enquiries, you are welcome to contact your child’s class teacher(s) or x teacher on (tel no).";
            string sign = "(Signature and Name of Principal)";
            string title_subjects = "Choice of Elective Subjects";
            string intro4 = "Based on the results of the survey on elective subjects conducted among S3 students and the school’s resources, this school is going to offer x elective subjects, which are arranged in the following 3 blocks, for students’ choices in the next school year.  A student will study x to y elective subjects.  This school will allocate one subject from each block depending on the number of elective subjects that a student is going to study.";
            string title_option = "Student Option Form";
            string sub_title_option1 = "A student should fill numbers in this form indicating his/her order of preference.  (“1” means the elective subject that he/she likes best.) ";
            string sub_title_option2 = "If a student wants to study 2 science subjects, he/she should write the order of preference in the “Two Science Subjects” of the table on the left, and fill in the order of preference of the 2 science subjects in the table on the right. If the 2 science subjects cannot be allocated due to shortage of places or whatsoever reason, the school will allocate 1 science subject to the student in accordance with his/ her options in the table on the right.";
            string sub_title_option3 = "";
            string n_header1 = "Selected Option";
            string n_header2 = "Order of two science subjects (Input order of two science subjects only when a student has chosen 2 science subjects in his/her selected option.)";
            string n_sub1 = "Offer";
            string n_sub2 = "";
            string n_sub3 = "Order";
            string n_sub4 = "Two Science Subjects";
            string footnote1 = "Remarks: M1 / M2 is the Extended Part of the senior secondary Mathematics curriculum";
            string footnote2 = "(Source: Mathematics Education Key Learning Area Curriculum Guide (Primary 1 - Secondary 6) (2017))";
            string normal1 = "Student Name:";
            string normal2 = "Class:";
            string normal3 = "Class No.:";
            string normal4 = "Parent’s Signature:";
            string normal5 = "Parent’s Name:";
            string normal6 = "Date:";
            string normal7 = "(Please return the completed S4 Student Option Form to the class teacher on or before (date).)";

            // Row definition prefix used for every table row in this method, whatever its name
            // says: centred row, 108-twip cell gap, minimum height 280 twips, left edge at 100.
            const string rowTemplateWhenSscOffered = @"\trowd \trqc\trgaph108\trrh280\trleft100" + "\r\n";
            // Ends the paragraph and resets paragraph formatting, so the next paragraph does not
            // inherit alignment or table state.
            const string lineBreak = "\\par \\pard " + "\r\n";
            const string pageBreak = "\\page \\pard " + "\r\n";
            // cell widths when table has 4 columns
            const string cellWidths_4 = "\\clbrdrt\\brdrth \\clbrdrl\\brdrth \\clbrdrb\\brdrth \\clbrdrr\\brdrth \\cellx5841" + "\r\n"
                        + "\\clbrdrt \\clbrdrl \\clbrdrb \\clbrdrr \\cellx6546" + "\r\n"
                        + "\\clbrdrt\\brdrth \\clbrdrl\\brdrth \\clbrdrb\\brdrth \\clbrdrr\\brdrth \\cellx10001" + "\r\n";

            // cell widths when table has 4 columns and two science subjects are not offered
            const string cellWidths_4NotOffered = "\\clbrdrt\\brdrth \\clbrdrl\\brdrth \\clbrdrb\\brdrth \\clbrdrr\\brdrth \\cellx5841" + "\r\n"
                        + "\\clbrdrt \\clbrdrl \\clbrdrb \\clbrdrr \\cellx6546" + "\r\n"
                        + "\\clbrdrt \\clbrdrl \\clbrdrb \\clbrdrr \\cellx10001" + "\r\n";

            // The loop runs four times but only indices 0 to 2 add a cell, giving three cells with
            // placeholders {0} to {2}, matching the three \cellx edges of cellWidths_4;
            // rowTemplate and rowFormat come out identical.
            string rowTemplate = "";
            string rowFormat = "";
            for (int colNum = 0; colNum < 4; colNum++)
            {
                if (colNum < 3)
                {
                    rowTemplate = rowTemplate + "\\pard \\intbl {" + colNum + "}\\cell ";
                    rowFormat = rowFormat + "\\pard \\intbl {" + colNum + "}\\cell ";
                }
            }
            // Each row ends with \row, then \pard so text after the table is not kept inside the
            // table.
            rowTemplate = rowTemplate + "\\pard \\intbl \\row" + "\r\n" + "\\pard" + "\r\n";
            rowFormat = rowFormat + "\\pard \\intbl \\row" + "\r\n" + "\\pard" + "\r\n";

            // cell widths when table has 6 columns
            string cellWidths_6 = "";
            // table when 6 columns
            string rowTemplateWhenSscNotOffered = "";
            string rowFormatWhenSscNotOffered = "";
            string rowFormat5Col = "";
            // Right edges, in twips, of the five cells of the option grid: offer and order on the
            // left, a narrow gap column, then offer and order for two science subjects; 10001
            // matches the last edge of the three-cell header row.
            int[] widths = { 4549, 5841, 6546, 9042, 10001 };
            for (int colNum = 0; colNum < 5; colNum++)
            {
                // Thick borders on every cell except index 2, the gap between the left and right
                // tables.
                cellWidths_6 = cellWidths_6 + ((colNum != 2) ? "\\clbrdrt\\brdrth \\clbrdrl\\brdrth \\clbrdrb\\brdrth \\clbrdrr\\brdrth" : "\\clbrdrt \\clbrdrl \\clbrdrb \\clbrdrr") + " \\cellx" + widths[colNum].ToString() + "\r\n";

                // same when SSc offered or not
                rowTemplateWhenSscNotOffered = rowTemplateWhenSscNotOffered + "\\pard \\intbl {" + colNum + "}\\cell ";

                // Cell definitions for the case without two science subjects: only the first two
                // cells get thick borders, so the right side prints without lines. rowFormat5Col
                // and rowTemplateWhenSscNotOffered hold the same five-placeholder content
                // template.
                rowFormatWhenSscNotOffered = rowFormatWhenSscNotOffered + ((colNum < 2) ? "\\clbrdrt\\brdrth \\clbrdrl\\brdrth \\clbrdrb\\brdrth \\clbrdrr\\brdrth" : "\\clbrdrt \\clbrdrl \\clbrdrb \\clbrdrr") + " \\cellx" + widths[colNum].ToString() + "\r\n";
                rowFormat5Col = rowFormat5Col + "\\pard \\intbl {" + colNum + "}\\cell ";
            }
            rowTemplateWhenSscNotOffered = rowTemplateWhenSscNotOffered + "\\pard \\intbl \\row" + "\r\n" + "\\pard" + "\r\n";
            rowFormat5Col = rowFormat5Col + "\\pard \\intbl \\row" + "\r\n" + "\\pard" + "\r\n";

            // A fresh box each export; its Rtf holds the font table and default font plus the
            // literal "[Content]", which is later replaced by the built body. buildTable is reset
            // so a second export does not repeat the first document.
            richTextBox = new RichTextBox();
            richTextBox.Font = new Font("Times New Roman", 16);
            richTextBox.SelectAll();
            richTextBox.SelectedText = "[Content]";
            buildTable = new StringBuilder();

            // subjectTable lists the offered options shown on the left; twoScienceTable lists
            // two-science combinations and has no columns or rows when they are not offered.
            DataTable subjectTable = SurveyFormNoBlocksTable();
            DataTable twoScienceTable = TwoSciSubjectsTable();
            // twoScienceCount is the number of rows where both lists can have an entry,
            // maxScienceRow the longest list. Example: 7 subjects and 3 combinations gives 3 and
            // 7, so rows 3 to 6 later hold subjects only. Without two science subjects both equal
            // the subject count.
            int twoScienceCount = ((twoScienceList.Rows[0]["Offer"].ToString().ToLower() == "true") ?
                                    Math.Min(subjectTable.Rows.Count, twoScienceTable.Rows.Count) : subjectTable.Rows.Count);
            int maxScienceRow = ((twoScienceList.Rows[0]["Offer"].ToString().ToLower() == "true") ?
                                    Math.Max(subjectTable.Rows.Count, twoScienceTable.Rows.Count) : subjectTable.Rows.Count);
            // Asked once; decides whether the M1/M2 footnote is printed under each language's
            // form.
            bool hasM1M2 = _offerOptionBLL.HasOfferM1M2();

            // Progress is 50 after starting English and min(100, 99) = 99 after starting Chinese.
            for (int lang = 0; lang < 2; lang++)
            {
                bgWorkerExportReport.ReportProgress(Math.Min(50 * (lang + 1), 99));

                // Besides translating, the Chinese pass empties intro2_point2b so its paragraph is
                // skipped, and moves the two-science explanation from sub_title_option2 to
                // sub_title_option3 so it prints as its own paragraph.
                if (lang == 1)
                {
                    sch_name = "XXX 中學";
                    date = "二零二x年x月x日"; 
                    to = "致中三年級學生家長";
                    dear = "各位家長:";
                    title_elective = "中四選科";
                    intro1 = "本校下學年度中四級將開設X個選修科目。除核心科目外(中國語文、英國語文、數學及公民與社會發展科)，每位學生須修讀X至Y個選修科目。現請您考慮 貴子弟的學習能力、興趣等因素，指導 貴子弟選擇選修科目。";
                    intro2 = "家長在填寫選科表時，請留意下列三點：";
                    intro2_point1 = "(一) 校方會盡量根據學生的選科志願，來編配選修科目。";
                    intro2_point2a = "(二) 由於受到學額、教師數目、學校設備等規限，學校未必能滿足全部同學的意願。";
                    intro2_point2b = "";
                    intro2_point3 = "(三) 請審慎填寫選修表，表格一經遞交不得修改。";
                    intro3 = "請家長於x月xx日(星期x) 或以前將選科表交回班主任。如有查詢，歡迎致電(xxx) 與班主任或xxx老師聯絡。";
                    sign = "校長 啓";
                    title_subjects = "選修科目";
                    intro4 = "根據先前向各中三同學收集的擬選修科目統計及學校的資源，本校下學年度中四級將開設X選修科目，並安排下列三個方塊組合供學生選科。每位學生可修讀二至三個選修科目；本校會根據學生修讀選修科目的數目，在每一方塊組合中編配一科選修科目予學生。";
                    title_option = "選科表";
                    sub_title_option1 = "學生須在這選科表上以數字填寫優先次序。(“1”代表最期望獲編配的科目，如此類推。)";
                    sub_title_option2 = "";
                    sub_title_option3 = "學生如希望選修兩個理科科目，應先在左表的「兩個理科科目」填寫次序，並在右表填寫兩個理科科目組合的次序，如因學額或其他原因未能同時編配兩個理科科目，學校亦會根據學生在右表填寫的意願，分配一個理科科目給學生修讀。";
                    n_header1 = "選科志願";
                    n_header2 = "兩個理科科目次序(學生如選修兩個理科科目，須填寫兩個理科科目的次序。)";
                    n_sub1 = "選修科目";
                    n_sub2 = "選項";
                    n_sub3 = "次序";
                    n_sub4 = "兩個理科科目";
                    footnote1 = "備註:單元一/單元二為高中數學課程的延伸部分。";
                    footnote2 = "資料來源: 《數學教育學習領域課程指引（小一至中六）》（2017）";
                    normal1 = "學生姓名：";
                    normal2 = "班別：";
                    normal3 = "學號：";
                    normal4 = "家長簽署：";
                    normal5 = "家長姓名：";
                    normal6 = "日期：";
                    normal7 = "(請家長於x月xx日(星期x) 或以前將選科表交回班主任。)";
                }

                // attrtibutes
                buildTable.Append("\\margl720 \\margr720 \\margt720 \\margb720 ");

                // Title
                buildTable.Append("\\pard\\qc\\fs24 {\\b " + NORDENIXCommon.ConvertUnicodeForRTF(sch_name) + "}\\par ");
                // The English date sits right-aligned under the school name; the Chinese date goes
                // after the signature.
                if (lang == 0)
                {
                    buildTable.Append(lineBreak + "\\pard\\qr " + NORDENIXCommon.ConvertUnicodeForRTF(date) + "\\par ");
                }
                buildTable.Append(lineBreak + "\\pard " + NORDENIXCommon.ConvertUnicodeForRTF(to) + "\\par ");
                buildTable.Append(lineBreak + "\\pard " + NORDENIXCommon.ConvertUnicodeForRTF(dear) + "\\par ");
                buildTable.Append(lineBreak + "\\pard\\qc " + NORDENIXCommon.ConvertUnicodeForRTF(title_elective) + "\\par ");
                buildTable.Append(lineBreak + "\\pard\\qj " + NORDENIXCommon.ConvertUnicodeForRTF(intro1) + "\\par ");
                buildTable.Append(lineBreak + "\\pard\\qj " + NORDENIXCommon.ConvertUnicodeForRTF(intro2) + "\\par ");
                buildTable.Append("\\pard\\qj " + NORDENIXCommon.ConvertUnicodeForRTF(intro2_point1) + "\\par ");
                buildTable.Append("\\pard\\qj " + NORDENIXCommon.ConvertUnicodeForRTF(intro2_point2a) + "\\par ");
                // An empty string would produce a blank justified paragraph, so it is skipped.
                if(intro2_point2b != "")
                {
                    buildTable.Append("\\pard\\qj " + NORDENIXCommon.ConvertUnicodeForRTF(intro2_point2b) + "\\par ");
                }
                buildTable.Append("\\pard\\qj " + NORDENIXCommon.ConvertUnicodeForRTF(intro2_point3) + "\\par ");
                buildTable.Append(lineBreak + "\\pard\\qj " + NORDENIXCommon.ConvertUnicodeForRTF(intro3) + "\\par ");
                buildTable.Append(lineBreak + "\\pard\\qr " + NORDENIXCommon.ConvertUnicodeForRTF(sign) + "\\par ");
                if (lang == 1)
                {
                    buildTable.Append(lineBreak + "\\pard\\qr " + NORDENIXCommon.ConvertUnicodeForRTF(date) + "\\par ");
                }
                // The letter always takes its own page.
                buildTable.Append(pageBreak);

                // 上頁
                // ＜學生選修科目一覽表＞
                if (!rbnSurveyForm.Checked)
                {
                    // The block page is built only when the plain survey form is not chosen, which
                    // on this path means the form with time blocks.
                    buildTable.Append("\\pard\\qc {\\b " + NORDENIXCommon.ConvertUnicodeForRTF(title_subjects) + "}\\par ");
                    buildTable.Append(lineBreak + "\\pard\\qj " + NORDENIXCommon.ConvertUnicodeForRTF(intro4) + "\\par ");

                    // table
                    if (_subjectGroupBLL.GetSubjectGroups().Select("Block_Code <> ''").Length != 0)
                    {
                        // Splits 10001 twips into blockCount + 2 shares: two for the subject
                        // column, one per block, stored as cumulative right edges with integer
                        // division. Example blockCount 3: 20002/5 = 4000, then 6000, 8000 and
                        // 10001.
                        int width = 10001;
                        string widths4col = "";
                        string widths4colFormat = "";
                        int[] widths4 = new int[blockCount + 1];

                        widths4[0] = width * 2 / (blockCount + 2);
                        for (int i = 0; i < blockCount; i++)
                        {
                            widths4[i + 1] = width * (i + 3) / (blockCount + 2);
                        }

                        // widths4col holds the cell definitions and widths4colFormat the content
                        // template with blockCount + 1 placeholders; they are passed to
                        // RTFTableSurveyFormWithBlocks as its rowTemplate and rowFormat arguments
                        // respectively.
                        for (int widthsIndex = 0; widthsIndex < blockCount + 1; widthsIndex++)
                        {
                            widths4col = widths4col + "\\clbrdrt\\brdrth \\clbrdrl\\brdrth \\clbrdrb\\brdrth \\clbrdrr\\brdrth \\cellx" + widths4[widthsIndex].ToString() + "\r\n";

                            // same when SSc offered or not
                            widths4colFormat = widths4colFormat + "\\pard \\intbl {" + widthsIndex + "}\\cell ";
                        }
                        widths4colFormat = widths4colFormat + "\\pard \\intbl \\row" + "\r\n" + "\\pard" + "\r\n";

                        // The block table is drawn only when at least one subject group has a
                        // non-empty Block_Code.
                        RTFTableSurveyFormWithBlocks(widths4colFormat, widths4col, lineBreak, rowTemplateWhenSscOffered, lang);
                        
                    }
                    // The block page ends with a page break even when no table was written on it.
                    buildTable.Append(pageBreak);
                }
                

                // 下頁
                // ＜選科表＞
                buildTable.Append("\\pard\\qc {\\b " + NORDENIXCommon.ConvertUnicodeForRTF(title_option) + "}\\par ");

                string sub_title_combined = "";
                string sub_title = "";
                // The two-science explanation is printed only when combined options are offered.
                // In English it is appended to the first sentence; in Chinese sub_title_option2 is
                // empty and sub_title_option3 becomes a separate paragraph.
                if (_offerOptionBLL.IsOfferingCombinedOptions())
                {
                    sub_title_combined = sub_title_option1 + sub_title_option2;
                    sub_title = sub_title_option3;
                }
                else
                {
                    sub_title_combined = sub_title_option1;
                    sub_title = "";
                }
                buildTable.Append(lineBreak + "\\pard\\qj " + NORDENIXCommon.ConvertUnicodeForRTF(sub_title_combined) + "\\par ");

                // sub_title only flags whether the extra paragraph is needed; the paragraph
                // printed is sub_title_option3 itself.
                if (sub_title != "")
                {
                    buildTable.Append("\\pard\\qj " + NORDENIXCommon.ConvertUnicodeForRTF(sub_title_option3) + "\\par ");
                }

                // Header row of three cells: selected-option heading, empty gap, and the
                // two-science heading; without two science subjects the right cell is empty and
                // drawn without borders.
                if (twoScienceList.Rows[0]["Offer"].ToString().ToLower() == "true")
                {
                    buildTable.Append(lineBreak + rowTemplateWhenSscOffered + cellWidths_4);
                    buildTable.Append(string.Format(rowTemplate,
                        NORDENIXCommon.ConvertUnicodeForRTF(n_header1), "", NORDENIXCommon.ConvertUnicodeForRTF(n_header2)) + "\r\n");
                }
                else
                {
                    buildTable.Append(lineBreak + rowTemplateWhenSscOffered + cellWidths_4NotOffered);
                    buildTable.Append(string.Format(rowFormat,
                        NORDENIXCommon.ConvertUnicodeForRTF(n_header1), "", "") + "\r\n");
                }

                // Row 2-3
                if (twoScienceList.Rows[0]["Offer"].ToString().ToLower() == "true")
                {
                    // Sub-header of five cells: offer and order on both sides with the gap
                    // between; English uses n_sub1 and Chinese n_sub2 as the offer heading.
                    buildTable.Append(rowTemplateWhenSscOffered + cellWidths_6);
                    if (lang == 0)
                        buildTable.Append(string.Format(rowTemplateWhenSscNotOffered,
                            NORDENIXCommon.ConvertUnicodeForRTF(n_sub1), NORDENIXCommon.ConvertUnicodeForRTF(n_sub3), "", NORDENIXCommon.ConvertUnicodeForRTF(n_sub1), NORDENIXCommon.ConvertUnicodeForRTF(n_sub3)) + "\r\n");
                    else
                        buildTable.Append(string.Format(rowTemplateWhenSscNotOffered,
                            NORDENIXCommon.ConvertUnicodeForRTF(n_sub2), NORDENIXCommon.ConvertUnicodeForRTF(n_sub3), "", NORDENIXCommon.ConvertUnicodeForRTF(n_sub2), NORDENIXCommon.ConvertUnicodeForRTF(n_sub3)) + "\r\n");
                    // Rows where both sides have entries; the order cells stay blank for
                    // handwriting. On row 0 the left cell shows the "Two Science Subjects" label
                    // instead of subjectTable row 0.
                    for (int row = 0; row < twoScienceCount; row++)
                    {
                        if (row == 0)
                        {
                            buildTable.Append(string.Format(rowTemplateWhenSscNotOffered,
                               NORDENIXCommon.ConvertUnicodeForRTF(n_sub4), "", "", NORDENIXCommon.ConvertUnicodeForRTF(twoScienceTable.Rows[row]["Short_Name"].ToString()), "") + "\r\n");
                        }
                        else
                        {
                            buildTable.Append(string.Format(rowTemplateWhenSscNotOffered,
                                NORDENIXCommon.ConvertUnicodeForRTF(subjectTable.Rows[row]["Short_Name"].ToString()), "", "", NORDENIXCommon.ConvertUnicodeForRTF(twoScienceTable.Rows[row]["Short_Name"].ToString()), "") + "\r\n");
                        }
                    }
                    // When the lists differ in length the longer one continues alone, and thick
                    // borders are given only to the two cells on that side: indices 0 and 1 when
                    // subjects run longer, 3 and 4 when combinations do.
                    if (subjectTable.Rows.Count != twoScienceTable.Rows.Count)
                    {
                        for (int i = twoScienceCount; i < maxScienceRow; i++)
                        {
                            string cellWidths6 = "";
                            string rowTemplate6 = "";

                            for (int colNum = 0; colNum < 5; colNum++)
                            {
                                // Recomputed on every extra row, but the choice depends only on
                                // which list is longer, so all extra rows share the same borders.
                                if (maxScienceRow == subjectTable.Rows.Count)
                                {
                                    cellWidths6 = cellWidths6 + ((colNum < 2) ? "\\clbrdrt\\brdrth \\clbrdrl\\brdrth \\clbrdrb\\brdrth \\clbrdrr\\brdrth" : "\\clbrdrt \\clbrdrl \\clbrdrb \\clbrdrr") + " \\cellx" + widths[colNum].ToString() + "\r\n";
                                }
                                else
                                {
                                    cellWidths6 = cellWidths6 + ((colNum > 2) ? "\\clbrdrt\\brdrth \\clbrdrl\\brdrth \\clbrdrb\\brdrth \\clbrdrr\\brdrth" : "\\clbrdrt \\clbrdrl \\clbrdrb \\clbrdrr") + " \\cellx" + widths[colNum].ToString() + "\r\n";
                                }
                                rowTemplate6 = rowTemplate6 + "\\pard \\intbl {" + colNum + "}\\cell ";
                            }
                            rowTemplate6 = rowTemplate6 + "\\pard \\intbl \\row" + "\r\n" + "\\pard" + "\r\n";
                            buildTable.Append(rowTemplateWhenSscOffered + cellWidths6);

                            if (maxScienceRow == subjectTable.Rows.Count)
                            {
                                buildTable.Append(string.Format(rowTemplate6,
                                    NORDENIXCommon.ConvertUnicodeForRTF(subjectTable.Rows[i]["Short_Name"].ToString()), "", "", "", "") + "\r\n");
                            }
                            else
                            {
                                buildTable.Append(string.Format(rowTemplate6,
                                    "", "", "", NORDENIXCommon.ConvertUnicodeForRTF(twoScienceTable.Rows[i]["Short_Name"].ToString()), "") + "\r\n");
                            }
                        }
                    }
                }
                else
                {
                    // Without two science subjects: five-cell rows, of which only offer and order
                    // carry borders, one row per offered subject.
                    buildTable.Append(rowTemplateWhenSscOffered + rowFormatWhenSscNotOffered);

                    // sub title part 2 3 4 5
                    if (lang == 0)
                        buildTable.Append(string.Format(rowFormat5Col,
                            NORDENIXCommon.ConvertUnicodeForRTF(n_sub1), NORDENIXCommon.ConvertUnicodeForRTF(n_sub3), "", "", "") + "\r\n");
                    else
                        buildTable.Append(string.Format(rowFormat5Col,
                            NORDENIXCommon.ConvertUnicodeForRTF(n_sub2), NORDENIXCommon.ConvertUnicodeForRTF(n_sub3), "", "", "") + "\r\n");
                    
                    //Table
                    for (int i = 0; i < twoScienceCount; i++)
                    {
                        buildTable.Append(string.Format(rowFormat5Col,
                            NORDENIXCommon.ConvertUnicodeForRTF(subjectTable.Rows[i]["Short_Name"].ToString()), "", "", "", "") + "\r\n");
                    }
                }
                // footnote M1M2
                string rowTemplate2Col = "\\trowd \\trqc\\trgaph108\\trrh556\\trleft0" + "\r\n";
                // cell widths when table has 6 columns
                string cellWidths2col = "\\clvertalb \\clbrdrt \\clbrdrl \\clbrdrb \\clbrdrr \\cellx2053" + "\r\n"
                    + "\\clvertalb \\clbrdrt \\clbrdrl \\clbrdrb\\brdrth \\clbrdrr \\cellx4137" + "\r\n"
                    + "\\clvertalb \\clbrdrt \\clbrdrl \\clbrdrb \\clbrdrr \\cellx5923" + "\r\n"
                    + "\\clvertalb \\clbrdrt \\clbrdrl \\clbrdrb\\brdrth \\clbrdrr \\cellx7750" + "\r\n"
                    + "\\clvertalb \\clbrdrt \\clbrdrl \\clbrdrb \\clbrdrr \\cellx9176" + "\r\n"
                    + "\\clvertalb \\clbrdrt \\clbrdrl \\clbrdrb\\brdrth \\clbrdrr \\cellx10800" + "\r\n";
                // label and blank cell pairs
                string rowFormat2col = "\\pard \\intbl\\qr {0}\\cell \\pard \\intbl \\cell \\pard \\intbl\\qr {1}\\cell \\pard \\intbl \\cell \\pard \\intbl\\qr {2}\\cell \\pard \\intbl \\cell \\pard \\intbl \\row" + "\r\n" + "\\pard" + "\r\n";

                // The M1/M2 remark and its source line appear only when those modules are offered.
                if (hasM1M2)
                {
                    buildTable.Append(lineBreak);
                    buildTable.Append("\\pard\\ql " + NORDENIXCommon.ConvertUnicodeForRTF(footnote1) + "\\par ");
                    buildTable.Append("\\pard\\ql " + NORDENIXCommon.ConvertUnicodeForRTF(footnote2) + "\\par ");
                }

                // bottom table in page2
                buildTable.Append(lineBreak + "\\pard" + lineBreak);
                // Six cells in three label and blank pairs: labels right-aligned, blank cells with
                // a thick bottom border as writing lines. Two rows give name, class, class number,
                // then signature, parent's name and date.
                buildTable.Append(rowTemplate2Col + cellWidths2col);
                buildTable.Append(string.Format(rowFormat2col,
                    NORDENIXCommon.ConvertUnicodeForRTF(normal1), NORDENIXCommon.ConvertUnicodeForRTF(normal2), NORDENIXCommon.ConvertUnicodeForRTF(normal3)) + "\r\n");
                buildTable.Append(string.Format(rowFormat2col,
                    NORDENIXCommon.ConvertUnicodeForRTF(normal4), NORDENIXCommon.ConvertUnicodeForRTF(normal5), NORDENIXCommon.ConvertUnicodeForRTF(normal6)) + "\r\n");
                buildTable.Append(lineBreak + lineBreak + "\\pard\\qj " + NORDENIXCommon.ConvertUnicodeForRTF(normal7) + "\\par ");

                // A page break separates the English and Chinese copies, but none follows the
                // Chinese copy, so the file has no trailing blank page.
                if (lang == 0)
                {
                    buildTable.Append(pageBreak);
                }
            }
            buildTable.Append(lineBreak + "}");

            // The built body is spliced into the shell's text, keeping the shell's header and font
            // table.
            string output = richTextBox.Rtf.Replace("[Content]", buildTable.ToString());
            // Adds a second font entry \f1 to the shell's font table; if that table does not match
            // this exact text, Replace leaves the output unchanged.
            output = output.Replace(@"{\fonttbl{\f0\fnil Times New Roman;}}", @"{\fonttbl{\f0\fnil Times New Roman;}{\f1\froman PMingLiU;}}");

            // FileMode.Create overwrites an existing file; the text is written with the platform's
            // default encoding.
            FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Default);
            streamWriter.Write(output);
            streamWriter.Close();
            fileStream.Close();
        }

        /// <summary>
        /// Filters the students, sorts them, and builds one page each: title and edited header, a
        /// numbered placeholder, the edited footer, and a page break except after the last. Each
        /// student's tables are raw RTF kept in templateList and substituted for the placeholders
        /// at the end. The student number range is read from the text boxes directly, not from the
        /// argument list.
        /// </summary>
        private void ProcessAckRTF(string fileName, string selectedClass, bool classChecked, string rtfFormHeader, string rtfFormFooter)
        {
            string draftFooter = "";
            string start = "";
            string end = "";

            StringBuilder selectedCombineOptionSb = new StringBuilder();
            DataTable studentParticularList;

            studentParticularList = _studentParticularBLL.GetStudentParticulars();

            // The class filter applies only when a class name is present and the single-class box
            // was checked at export time.
            if (selectedClass != "")
            {
                if (classChecked)
                {
                    studentParticularList = NORDENIXCommon.RemoveUnmatchSearchRows(studentParticularList, "Class", selectedClass);
                }
            }

            // check list record
            if (studentParticularList.Rows.Count < 1)
            {
                // Thrown rather than shown here because this runs on the worker;
                // RunWorkerCompleted shows it as the error message.
                throw new NORDENIXExclamationException("Sys0003");
            }

            // The range applies only when both boxes have text; one filled box alone has no
            // effect.
            if (txtStudentNumberFrom.Text.Length > 0 && txtStudentNumberTo.Text.Length > 0)
            {
                // The smaller of the two values, by string comparison, becomes the start. Example:
                // from "S010" and to "S005" gives start "S005" and end "S010"; equal values take
                // the else branch, which gives the same bounds.
                if (txtStudentNumberFrom.Text.CompareTo(txtStudentNumberTo.Text) == -1)
                {
                    end = txtStudentNumberTo.Text;
                    start = txtStudentNumberFrom.Text;

                    studentParticularList = NORDENIXCommon.RemoveSmallerRows(studentParticularList, "Student_Number", start);
                    studentParticularList = NORDENIXCommon.RemoveLargerRows(studentParticularList, "Student_Number", end);
                }
                else
                {
                    start = txtStudentNumberTo.Text;
                    end = txtStudentNumberFrom.Text;

                    studentParticularList = NORDENIXCommon.RemoveSmallerRows(studentParticularList, "Student_Number", start);
                    studentParticularList = NORDENIXCommon.RemoveLargerRows(studentParticularList, "Student_Number", end);
                }
            }

            // check list record again
            if (studentParticularList.Rows.Count < 1)
            {
                // Checked again because the number range can empty a list that passed the class
                // check.
                throw new NORDENIXExclamationException("Sys0003");
            }

            // Right edge, in twips, of the two-column student and option tables; the first column
            // ends at 3454.
            int tableWidth = 8636;
            string rowTemplate = @"\trowd \trqc\trgaph108\trrh280\trleft36" + "\r\n";
            string lineBreak = "\\par \\pard " + "\r\n";
            string pageBreak = "\\page \\pard " + "\r\n";
            // Cell definitions for a two-column table with thick borders on every side.
            string cellWidths = "\\clbrdrt\\brdrth \\clbrdrl\\brdrth \\clbrdrb\\brdrth \\clbrdrr\\brdrth \\cellx3454" + "\r\n"
                        + "\\clbrdrt\\brdrth \\clbrdrl\\brdrth \\clbrdrb\\brdrth \\clbrdrr\\brdrth \\cellx" + tableWidth + "\r\n";
            string rowFormat = "\\pard \\intbl {0}\\cell \\pard \\intbl {1}\\cell \\pard \\intbl \\row" + "\r\n" + "\\pard" + "\r\n";

            // option cells
            string cellWidths3col = "\\clbrdrt\\brdrth \\clbrdrl\\brdrth \\clbrdrb\\brdrth \\clbrdrr\\brdrth \\cellx3454" + "\r\n"
                        + "\\clbrdrt\\brdrth \\clbrdrl\\brdrth \\clbrdrb\\brdrth \\clbrdrr\\brdrth \\cellx" + tableWidth + "\r\n";
            // Holds two cells, the same as rowFormat and cellWidths3col, despite the name.
            string rowFormat3col = "\\pard \\intbl {0}\\cell \\pard \\intbl {1}\\cell \\pard \\intbl \\row" + "\r\n" + "\\pard" + "\r\n";

            // Collects every student's page, in sort order, as one document.
            RichTextBox combineRtf = new RichTextBox();
            // One slot per student, filled at index contentNo - 1 so it lines up with the
            // "[ContentN]" placeholders.
            string[] templateList = new string[studentParticularList.Rows.Count];
            int contentNo = 0;

            // Assigning the table copies only the reference; sorting through DefaultView and then
            // ToTable produces the sorted copy used below, ordered by Class and then
            // Student_Number.
            DataTable studentParticularListSorted = studentParticularList;

            studentParticularListSorted.DefaultView.Sort = "Class, Student_Number";
            studentParticularList = studentParticularListSorted.DefaultView.ToTable();

            // Loaded once before the loop and queried per student with Select, instead of a
            // database call per student.
            var optionTreeList = _combineOptionTreeBLL.GetCombineOptionTrees();
            var selectedCombineOptions = _studentSelectedCombineOptionBLL.GetStudentSelectedCombineOptions();

            foreach (DataRow studentParticular in studentParticularList.Rows)
            {
                // contentNo is 1-based inside the loop; placeholders and templateList use
                // contentNo - 1.
                contentNo++;

                StringBuilder sb = new StringBuilder();
                RichTextBox combineHeaderRtf = new RichTextBox();
                RichTextBox combineFooterRtf = new RichTextBox();
                RichTextBox headerRtf = new RichTextBox();
                RichTextBox footerRtf = new RichTextBox();

                // New boxes per student so formatting applied to one page's header cannot carry
                // into the next.
                headerRtf.Rtf = rtfFormHeader;
                footerRtf.Rtf = rtfFormFooter;

                // Inserts the title text and two line breaks before the edited header.
                headerRtf.SelectionStart = 0;
                headerRtf.SelectionLength = 0;
                headerRtf.SelectedText = "Acknowledgement Receipt\n\n";

                // Selects exactly the inserted title, since txtTitle has the same text and length,
                // to make it bold, underlined and centred.
                headerRtf.SelectionStart = 0;
                headerRtf.SelectionLength = txtTitle.Length;
                headerRtf.SelectionFont = new Font("Arial Unicode MS", 12f, FontStyle.Bold | FontStyle.Underline);
                headerRtf.SelectionAlignment = HorizontalAlignment.Center;

                // MergeRtf appends the formatted header to the end of combineHeaderRtf.
                MergeRtf(combineHeaderRtf, headerRtf);

                // A numbered text marker, for example "[Content0]" for the first student, reserves
                // the place where the raw RTF tables are inserted later.
                combineHeaderRtf.SelectedText += "\n[Content" + (contentNo - 1) + "]\n";

                combineHeaderRtf.SelectionStart = combineHeaderRtf.Text.Length;
                combineHeaderRtf.SelectionLength = 0;

                // The footer goes after the marker, so each page reads header, tables, footer.
                MergeRtf(combineHeaderRtf, footerRtf);
                combineHeaderRtf.SelectedText += "\n[PageBreak]\n";

                // The marker text appears literally in the Rtf string, so it can be swapped for
                // the raw page-break control: every student except the last gets one, which avoids
                // a blank final page.
                combineHeaderRtf.Rtf = combineHeaderRtf.Rtf.Replace("[PageBreak]", ((contentNo < studentParticularList.Rows.Count) ? pageBreak : ""));

                combineHeaderRtf.SelectionStart = combineHeaderRtf.Text.Length;
                combineHeaderRtf.SelectionLength = 0;

                // student part
                sb.Append(lineBreak + rowTemplate);

                // Five label and value rows with bilingual labels, one per student detail.
                sb.Append(cellWidths);
                sb.Append(string.Format(rowFormat, NORDENIXCommon.ConvertUnicodeForRTF("Student Number 學生編號:"), NORDENIXCommon.ConvertUnicodeForRTF(studentParticular["Student_Number"].ToString())));
                sb.Append(string.Format(rowFormat, NORDENIXCommon.ConvertUnicodeForRTF("Student Name 學生名稱:"), NORDENIXCommon.ConvertUnicodeForRTF(studentParticular["Student_Name"].ToString())));
                sb.Append(string.Format(rowFormat, NORDENIXCommon.ConvertUnicodeForRTF("Class 班別:"), NORDENIXCommon.ConvertUnicodeForRTF(studentParticular["Class"].ToString())));
                sb.Append(string.Format(rowFormat, NORDENIXCommon.ConvertUnicodeForRTF("Class Number 班別編號:"), NORDENIXCommon.ConvertUnicodeForRTF(studentParticular["Class_Number"].ToString())));
                sb.Append(string.Format(rowFormat, NORDENIXCommon.ConvertUnicodeForRTF("No. of Electives 選修科目數目:"), NORDENIXCommon.ConvertUnicodeForRTF(studentParticular["Number_Of_Unit"].ToString())));

                sb.Append(lineBreak);

                // option part
                DataTable studentSelectedOptionList = _studentSelectedOptionBLL.GetStudentSelectedOptionsByStudentNumber(studentParticular["Student_Number"].ToString());
                // The option table is printed only when the student has selections; each row shows
                // the priority and the subject's short name, or the option code when no elective
                // subject code is set.
                if (studentSelectedOptionList.Rows.Count > 0)
                {
                    sb.Append(rowTemplate);
                    sb.Append(cellWidths3col);

                    sb.Append(string.Format(rowFormat3col, NORDENIXCommon.ConvertUnicodeForRTF("Order 次序"), NORDENIXCommon.ConvertUnicodeForRTF("Subjects / Modules 科目 / 單元")));
                    foreach (DataRow studentSelectedOption in studentSelectedOptionList.Rows)
                    {
                        sb.Append(string.Format(rowFormat3col, studentSelectedOption["Prioritize"].ToString(),
                            ((studentSelectedOption["Elective_Subject_Code"].ToString().Length > 0) ? NORDENIXCommon.ConvertUnicodeForRTF(studentSelectedOption["Short_Name"].ToString()) : NORDENIXCommon.ConvertUnicodeForRTF(studentSelectedOption["Option_Code"].ToString()))));
                        // Type "C" selections are combined options; their ranked combinations are
                        // collected in selectedCombineOptionSb for a separate table.
                        if (studentSelectedOption["Type"].ToString() == "C")
                        {
                            // Each combined-option selection is matched by its ID. An empty match
                            // gives an empty table, since CopyToDataTable throws on an empty
                            // result.
                            DataRow[] studentSelectedCombineOptionRows = selectedCombineOptions.Select("Selected_option_ID = " + studentSelectedOption["Selected_option_ID"].ToString());
                            DataTable studentSelectedCombineOptionList = (studentSelectedCombineOptionRows.Length > 0) ? studentSelectedCombineOptionRows.CopyToDataTable() : selectedCombineOptions.Clone();
                            if (studentSelectedCombineOptionList.Rows.Count > 0)
                            {
                                foreach (DataRow ssco in studentSelectedCombineOptionList.Rows)
                                {
                                    // Reset per combination so each row names only its own
                                    // subjects.
                                    draftFooter = "";
                                    // Joins the short names of every subject in the combination
                                    // with " + ", for example "A + B"; a combination code with no
                                    // tree rows makes CopyToDataTable throw and fails the export.
                                    foreach (DataRow u in optionTreeList.Select("Combine_Option_Code = '" + ssco["Combine_Option_Code"].ToString() + "'").CopyToDataTable().Rows)
                                    {
                                        draftFooter = draftFooter + ((draftFooter.Length > 0) ? " + " : "") + u["Short_Name"].ToString();
                                    }
                                    // The row is built with the combination's own priority, not
                                    // the option's.
                                    selectedCombineOptionSb.Append(string.Format(rowFormat3col, ssco["Prioritize"].ToString(),
                                     NORDENIXCommon.ConvertUnicodeForRTF(draftFooter)));

                                }
                            }
                        }
                    }
                }
                // only when student selected SC
                if (selectedCombineOptionSb.Length > 0)
                {
                    // The two-science table is added only for a student who chose combined
                    // options.
                    sb.Append(lineBreak + rowTemplate + cellWidths3col);
                    sb.Append(string.Format(rowFormat3col,
                        NORDENIXCommon.ConvertUnicodeForRTF("Order 次序"), NORDENIXCommon.ConvertUnicodeForRTF("Two Science Subjects 兩科理科科目")) + selectedCombineOptionSb.ToString());
                    // The builder is declared outside the loop, so it must be emptied here or the
                    // next student would inherit these rows.
                    selectedCombineOptionSb.Remove(0, selectedCombineOptionSb.Length);
                }

                // Appends this student's header, marker, footer and page break to the whole
                // document.
                MergeRtf(combineRtf, combineHeaderRtf);

                combineFooterRtf.SelectedText += "[Template]";
                combineFooterRtf.Rtf.Replace("[Template]", sb.ToString());
                // The tables are raw RTF control words; inserting them through a RichTextBox would
                // escape them as visible text, so they are kept as strings and replaced into the
                // final Rtf text.
                templateList[contentNo - 1] = sb.ToString();

                // Progress per student, capped at 99 until DoWork reports 100. Example: 50
                // students, the 25th gives 25 * 100.0 / 50 = 50.
                this.bgWorkerExportReport.ReportProgress(Math.Min((int)(contentNo*100.0/studentParticularList.Rows.Count), 99));
            }

            // assembly whole rtf part
            contentNo = 0;
            // Replaces each "[ContentN]" with its student's tables in order; the closing bracket
            // in the marker keeps "[Content1]" from matching inside "[Content10]".
            string output = combineRtf.Rtf;
            foreach (DataRow studentParticular in studentParticularList.Rows)
            {
                output = output.Replace("[Content" + (contentNo).ToString() + "]", templateList[contentNo].ToString());
                contentNo++;
            }

            // Each "\page\par" sequence becomes "\page", dropping the paragraph mark directly
            // after a page break.
            output = output.Replace(@"\page\par", @"\page");

            // Same write as the option form: an existing file is overwritten, with the platform's
            // default encoding.
            FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Default);
            streamWriter.Write(output);
            streamWriter.Close();
            fileStream.Close();
        }

        /// <summary>
        /// Appends all of pasteRtf, formatting included, to the end of mainRtf by copying its
        /// SelectedRtf into an empty selection at mainRtf's end. As a side effect pasteRtf is left
        /// fully selected.
        /// </summary>
        private void MergeRtf(RichTextBox mainRtf, RichTextBox pasteRtf)
        {
            pasteRtf.Select(0, pasteRtf.TextLength);
            mainRtf.Select(mainRtf.TextLength, 0);
            mainRtf.SelectedRtf = pasteRtf.SelectedRtf;
        }

        /// <summary>
        /// Returns a one-column table of display names for the offered options: Description when
        /// set, otherwise Short_Name. For the block form it keeps only combined options and
        /// subjects assigned to a block; it also overwrites offerOptionList.
        /// </summary>
        private DataTable SurveyFormNoBlocksTable()
        {
            DataTable subjectGroups = _subjectGroupBLL.GetSubjectGroups();

            DataTable NoBlocksTable = new DataTable();
            NoBlocksTable.Columns.Add("Short_Name");

            offerOptionList = _offerOptionBLL.GetOfferOptionsAndShortName();
            // Rows whose "Offer" value matches "false" are dropped, so only offered options are
            // listed.
            offerOptionList = NORDENIXCommon.RemoveMatchSearchRows(offerOptionList, "Offer", "false");

            if (offerOptionList.Rows.Count > 0)
            {
                foreach (DataRow offerOption in offerOptionList.Rows)
                {
                    // For the plain survey form every offered option is listed; for the block form
                    // only type "C" options, or subjects with at least one subject group row that
                    // has a non-empty Block_Code.
                    if (!(rbnSurveyFormWithBlocks.Checked))
                    {
                        NoBlocksTable.Rows.Add(offerOption["Description"].ToString().Length > 0 ? offerOption["Description"].ToString() : offerOption["Short_Name"].ToString());
                    }
                    else if (offerOption["Type"].ToString() == "C" || subjectGroups.Select("Elective_Subject_Code = '" + offerOption["Elective_Subject_Code"].ToString() + "' AND Block_Code <> ''").Length >= 1)
                    {
                        NoBlocksTable.Rows.Add(new object[] { offerOption["Description"].ToString().Length > 0 ? offerOption["Description"].ToString() : offerOption["Short_Name"].ToString() });
                    }
                }
            }

            return NoBlocksTable;
        }

        /// <summary>
        /// When two science subjects are offered, lists combined options as "Description +
        /// Description", ordered by member count descending then code. A combination is kept only
        /// if all its members are offered, and for the block form also if it passes
        /// CheckCombineOptionValid and every member has a block. Otherwise it returns a table with
        /// no columns or rows.
        /// </summary>
        private DataTable TwoSciSubjectsTable()
        {
            DataTable subjectGroups = _subjectGroupBLL.GetSubjectGroups();

            DataTable NoBlocksTable = new DataTable();

            // Reads the first row of twoScienceList, so PrintOptionForm must have loaded it first.
            if (twoScienceList.Rows[0]["Offer"].ToString().ToLower() == "true")
            {
                NoBlocksTable.Columns.Add("Short_Name");
                List<string> orderedCombineOption = new List<string>();
                foreach (DataRow combineOption in _combimeOptionBLL.GetCombineOptions().Rows)
                {
                    orderedCombineOption.Add(combineOption["Combine_Option_Code"].ToString());
                }
                // Larger combinations come first, with ties broken by code. Example: code "X" with
                // 3 members and codes "B" and "A" with 2 each gives X, A, B.
                orderedCombineOption.Sort((x, y) =>
                {
                    int xCount = _combineOptionTreeBLL.DictionaryInCombineOption[x].Count;
                    int yCount = _combineOptionTreeBLL.DictionaryInCombineOption[y].Count;
                    return xCount == yCount ? x.CompareTo(y) : -xCount.CompareTo(yCount);
                });

                var combineOptionTreeList = _combineOptionTreeBLL.GetCombineOptionTrees();
                var offerOptionAndSubject = _offerOptionBLL.GetOfferOptionAndElectiveSubjects();

                foreach (string CO_OC in orderedCombineOption)
                {

                    // Member rows of this combination from the tree table; the field is
                    // overwritten for each code.
                    selectedCombineOptionList = combineOptionTreeList.Select("Combine_Option_Code = '" + CO_OC + "'").CopyToDataTable();

                    var selectedOptions = new List<DataTable>();
                    foreach (DataRow offerOption in selectedCombineOptionList.Rows)
                    {
                        // The column name is qualified with its table prefix, matching the joined
                        // table returned by GetOfferOptionAndElectiveSubjects.
                        selectedOptions.Add(offerOptionAndSubject.Select("Elective_Subject.Elective_Subject_Code = '" + offerOption["Elective_Subject_Code"].ToString() + "'").CopyToDataTable());
                    }

                    // check offer ?
                    if (selectedOptions.TrueForAll(d => Convert.ToBoolean(d.Rows[0]["Offer"])))
                    {
                        StringBuilder selectedOptionsDescription = new StringBuilder();

                        foreach (DataTable table in selectedOptions)
                        {
                            if (selectedOptionsDescription.Length > 0)
                                selectedOptionsDescription.Append(" + ");
                            selectedOptionsDescription.Append(table.Rows[0]["Description"].ToString());
                        }

                        // The plain survey form lists every fully offered combination; the block
                        // form adds the further checks below.
                        if (rbnSurveyForm.Checked)
                        {
                            NoBlocksTable.Rows.Add(new object[] { selectedOptionsDescription.ToString() });
                        }
                        else if (_combimeOptionBLL.CheckCombineOptionValid(CO_OC))
                        {
                            var selectedRow = new List<DataRow[]>();
                            foreach (DataRow offerOption in selectedCombineOptionList.Rows)
                            {
                                selectedRow.Add(subjectGroups.Select("Elective_Subject_Code = '" + offerOption["Elective_Subject_Code"].ToString() + "' AND Block_Code <> ''"));
                            }
                            // Every member subject needs at least one subject group row with a
                            // block, otherwise the combination is left out.
                            if (selectedRow.TrueForAll(d => d.Length >= 1))
                            {
                                NoBlocksTable.Rows.Add(new object[] { selectedOptionsDescription.ToString() });
                            }
                        }
                    }
                }
            }


            return NoBlocksTable;
        }

        /// <summary>
        /// Appends the block table to buildTable: a header row of block descriptions, then one row
        /// per distinct elective subject showing which subject descriptions sit in each block.
        /// Inside this method rowTemplate is the content template and rowFormat the cell
        /// definitions, and tableHeader is the row definition prefix.
        /// </summary>
        private void RTFTableSurveyFormWithBlocks(string rowTemplate, string rowFormat, string lineBreak, string tableHeader, int lang)
        {
            if (blockList.Rows.Count > 0)
            {
                buildTable.Append(lineBreak + tableHeader + rowFormat);

                // The blank first cell sits above the subject column; the count, blocks plus one,
                // matches the placeholders built from blockCount in ProcessOptionFormRTF.
                object[] headRow = new object[blockList.Rows.Count + 1];
                headRow[0] = "";
                for (int i = 0; i < blockList.Rows.Count; i++)
                {
                    string cellHeader = blockList.Rows[i]["Description"].ToString();
                    // For the Chinese copy the word "Block" in each description is replaced with
                    // the Chinese term.
                    if (lang != 0) cellHeader = cellHeader.Replace("Block", "方塊組合");
                    headRow[i + 1] = NORDENIXCommon.ConvertUnicodeForRTF(cellHeader);
                }

                // The object array fills the format placeholders in order.
                buildTable.Append(string.Format(rowTemplate, headRow) + "\r\n");

                // Keyed by elective subject code; the lookup at row build time throws when a
                // subject group's code is missing from it.
                SortedList<string, OfferOption> tempSL = _offerOptionBLL.SortedListInSubjectCode;

                subjectGroupList = _subjectGroupBLL.GetSubjectGroups();

                if (subjectGroupList.Rows.Count > 0)
                {
                    // Make unwanted columns
                    //      1) SGID   2) Elective_Subject_Name
                    List<DataColumn> unwantedColumns = new List<DataColumn>();
                    // Keeps only code, short name and block code, so RemoveDuplicateRows below
                    // works on these columns.
                    foreach (DataColumn dc in subjectGroupList.Columns)
                    {
                        if (dc.Caption != "Elective_Subject_Code" && dc.Caption != "Short_Name" && dc.Caption != "Block_Code")
                        {
                            unwantedColumns.Add(dc);
                        }
                    }
                    //remove unwanted columns , when you remove the elements will be shift
                    foreach (DataColumn dc in unwantedColumns)
                    {
                        subjectGroupList.Columns.Remove(dc);
                    }
                    // One row per elective subject code remains, so a subject in several blocks
                    // still produces a single table row.
                    subjectGroupList = NORDENIXCommon.RemoveDuplicateRows(subjectGroupList, "Elective_Subject_Code");

                    foreach (DataRow dr in subjectGroupList.Rows)
                    {
                        // Six slots, one per block number. The block number is the last character
                        // of Block_Code, so "B2" fills index 1. Codes ending in 7 to 9 are skipped
                        // by the length check, and a non-digit last character makes
                        // Convert.ToInt16 throw.
                        string[] rowContents = { null, null, null, null, null, null };

                        DataTable filterByElecSubjectCode = _subjectGroupBLL.GetSubjectGroupsByElectiveSubjectCode(dr["Elective_Subject_Code"].ToString());

                        if (dr["Block_Code"].ToString().Length > 0)
                        { // choose subject
                            // Scans every subject group row of this subject, so a subject offered
                            // in several blocks appears in each of those columns.
                            for (int i = 0; i < filterByElecSubjectCode.Rows.Count; i++)
                            {
                                // Check if block is offer
                                if ((filterByElecSubjectCode.Rows[i]["Block_Code"].ToString().Length > 0) && (Convert.ToInt16(filterByElecSubjectCode.Rows[i]["Block_Code"].ToString().Substring(filterByElecSubjectCode.Rows[i]["Block_Code"].ToString().Length - 1, 1)) <= rowContents.Length))
                                {
                                    // If that block already have  information
                                    if (rowContents[Convert.ToInt16(filterByElecSubjectCode.Rows[i]["Block_Code"].ToString().Substring(filterByElecSubjectCode.Rows[i]["Block_Code"].ToString().Length - 1, 1)) - 1] != null)
                                    {
                                        rowContents[Convert.ToInt16(filterByElecSubjectCode.Rows[i]["Block_Code"].ToString().Substring(filterByElecSubjectCode.Rows[i]["Block_Code"].ToString().Length - 1, 1)) - 1] += ", " + filterByElecSubjectCode.Rows[i]["Description"].ToString();
                                    }
                                    else  // add information
                                    {
                                        // A second description in the same block is joined to the
                                        // first with ", ".
                                        rowContents[Convert.ToInt16(filterByElecSubjectCode.Rows[i]["Block_Code"].ToString().Substring(filterByElecSubjectCode.Rows[i]["Block_Code"].ToString().Length - 1, 1)) - 1] = filterByElecSubjectCode.Rows[i]["Description"].ToString();
                                    }
                                }
                            }
                        }

                        // First cell is the subject's description; the rest take the first
                        // blockList.Rows.Count slots of rowContents, in block order.
                        object[] row = new object[blockList.Rows.Count + 1];
                        row[0] = NORDENIXCommon.ConvertUnicodeForRTF(tempSL[dr["Elective_Subject_Code"].ToString()].Description);
                        for (int i = 0; i < blockList.Rows.Count; i++)
                        {
                            row[i + 1] = NORDENIXCommon.ConvertUnicodeForRTF(rowContents[i]);
                        }
                        // One table row per subject, with empty slots for blocks that do not hold
                        // it.
                        buildTable.Append(string.Format(rowTemplate, row) + "\r\n");
                    }
                }
            }
        }

       #endregion
    }
}
