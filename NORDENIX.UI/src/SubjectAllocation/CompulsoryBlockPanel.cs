/*
 * Lets the user mark some blocks as compulsory. Load adds one combo item per block in the BLL's
 * SortedList order, and MandatoryBlocks maps items back to blocks by that same index, so BlockBLL
 * must be set before Load and the block list must stay unchanged afterwards. The checkbox gates
 * everything: unticked, the combo is disabled and the property yields an empty list. ValidateData
 * reads the property and throws when the box is ticked but no block, or every block, is chosen.
 */
using NORDENIX.BLL.Main;
using NORDENIX.MODEL.Main;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NORDENIX.UI.SubjectAllocation
{
    public partial class CompulsoryBlockPanel : UserControl
    {
        /// <summary>
        /// Load skips adding items when this is null, but the getter (when ticked) and the setter
        /// (with a non-empty list) read its SortedList directly.
        /// </summary>
        private BlockBLL _blockBLL;
        private List<Block> _mandatBlocks = new List<Block>();

        public BlockBLL BlockBLL
        {
            get { return _blockBLL; }
            set { _blockBLL = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public List<Block> MandatoryBlocks
        {
            get
            {
                if (chkHasMandatoryBlock.Checked)
                {
                    // The same list instance is cleared and refilled on each get, so a list
                    // returned earlier, or one passed to the setter, is overwritten.
                    _mandatBlocks.Clear();
                    List<Block> blocks = new List<Block>(_blockBLL.SortedList.Values);
                    // Item i corresponds to block i in SortedList order, as Load adds them and
                    // the setter ticks them.
                    for (int i = 0; i < this.cboMandatoryBlock.CheckBoxItems.Count; i++)
                    {
                        if (this.cboMandatoryBlock.CheckBoxItems[i].Checked)
                        {
                            _mandatBlocks.Add(blocks[i]);
                        }
                    }
                }
                else
                {
                    // A fresh empty list is returned, leaving any list handed out earlier
                    // untouched.
                    _mandatBlocks = new List<Block>();
                }
                return _mandatBlocks;
            }
            set
            {
                _mandatBlocks = value;
                if (_mandatBlocks.Count == 0)
                {
                    this.chkHasMandatoryBlock.Checked = false;
                    this.cboMandatoryBlock.Enabled = false;
                }
                else
                {
                    this.chkHasMandatoryBlock.Checked = true;
                    this.cboMandatoryBlock.Enabled = true;

                    List<Block> blocks = new List<Block>(_blockBLL.SortedList.Values);
                    // Blocks are matched by BlockCode, not by reference. Matching items are only
                    // ticked, never unticked; for example, with blocks A, B, C and a value of [C],
                    // item 2 is ticked.
                    for (int j = 0; j < blocks.Count; j++)
                    {
                        foreach (Block block in _mandatBlocks)
                        {
                            if (block.BlockCode == blocks[j].BlockCode)
                            {
                                this.cboMandatoryBlock.CheckBoxItems[j].Checked = true;
                            }
                        }
                    }
                }
            }
        }

        public void ValidateData()
        {
            // An unticked box is always valid.
            if (!this.chkHasMandatoryBlock.Checked) return;

            List<Block> mandatoryBlocks = this.MandatoryBlocks;

            if (mandatoryBlocks.Count == 0)
            {
                throw new NORDENIXErrorException("Err0045");
            }

            // With 4 blocks, choosing all 4 throws Err0046 with the argument "3".
            if (mandatoryBlocks.Count == _blockBLL.SortedList.Count)
            {
                throw new NORDENIXErrorException("Err0046", (_blockBLL.SortedList.Count - 1).ToString());
            }
        }

        public CompulsoryBlockPanel()
        {
            InitializeComponent();
        }

        private void CompulsoryBlockPanel_Load(object sender, EventArgs e)
        {
            if (_blockBLL != null)
            {
                foreach (Block block in _blockBLL.SortedList.Values)
                {
                    // The item text is the description with three leading spaces. Its position in
                    // the list is what ties it to its block.
                    this.cboMandatoryBlock.Items.Add("   " + block.Description);
                }
            }

            // The box always starts unticked and the combo disabled.
            this.chkHasMandatoryBlock.Checked = false;
            this.cboMandatoryBlock.Enabled = false;
        }

        private void chkHasMandatoryBlock_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkHasMandatoryBlock.Checked)
            {
                this.cboMandatoryBlock.Enabled = true;
            }
            else
            {
                this.cboMandatoryBlock.Enabled = false;
            }
        }
    }
}
