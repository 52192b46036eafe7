/*
 * Records that one subject group was placed in one block within the time block result identified
 * by BlockResultID, together with a pinned flag. TimeBlockResult.AddAssignment creates these
 * stamped with its own Id, and the DataRow constructor rebuilds them from stored rows.
 */
using System.Data;

namespace NORDENIX.MODEL.Timeblock
{
    /// <summary>
    /// Describe the result of block assignment for a time block result.
    /// </summary>
    public class TimeBlockAssignment : BaseModel
    {
        private int _blockResultID;
        private string _subjectGroupCode;
        private string _blockCode;
        private bool _pinned;

        public TimeBlockAssignment()
        {

        }
        /// <summary>
        /// Every column is turned into text and then parsed. A DBNull cell becomes an empty string,
        /// so the two codes end up empty rather than null, while int.Parse or bool.Parse throws
        /// FormatException on it. bool.Parse accepts only True or False in any letter case, not 1
        /// or 0.
        /// </summary>
        public TimeBlockAssignment(DataRow dr)
        {
            BlockResultID = int.Parse(dr["Block_Result_ID"].ToString());
            SubjectGroupCode = dr["Subject_Group_Code"].ToString();
            BlockCode = dr["Block_Code"].ToString();
            Pinned = bool.Parse(dr["Pinned"].ToString());
        }
        /// <summary>
        /// The parameters share their names with the private fields and hide them here, which is
        /// why each value is assigned through its property; writing to _blockResultID directly
        /// would only reassign the parameter.
        /// </summary>
        public TimeBlockAssignment(int _blockResultID, string _subjectGroupCode, string _blockCode, bool _pinned)
        {
            BlockResultID = _blockResultID;
            SubjectGroupCode = _subjectGroupCode;
            BlockCode = _blockCode;
            Pinned = _pinned;
        }

        /// <summary>
        /// Get/set Block_Result_ID for the entry.
        /// </summary>
        public int BlockResultID
        {
            get
            {
                return _blockResultID;
            }
            set
            {
                _blockResultID = value;
            }
        }

        /// <summary>
        /// Get/set Subject_Group_Code for the entry.
        /// </summary>
        public string SubjectGroupCode
        {
            get
            {
                return _subjectGroupCode;
            }
            set
            {
                _subjectGroupCode = value;
            }
        }

        /// <summary>
        /// Get/set Block_Code for the entry.
        /// </summary>
        public string BlockCode
        {
            get
            {
                return _blockCode;
            }
            set
            {
                _blockCode = value;
            }
        }

        public bool Pinned
        {
            get
            {
                return _pinned;
            }
            set
            {
                _pinned = value;
            }
        }
    }
}
