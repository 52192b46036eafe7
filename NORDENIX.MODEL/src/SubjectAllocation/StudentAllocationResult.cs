/*
 * Records one student's placement in a subject group, with flags for manual assignment and pinning
 * plus a subject sequence number. Several constructor overloads fill different subsets of these
 * fields, and the DataRow constructor reads them from named columns. The value-based constructors
 * and the StudentNumber setter turn a null student number into an empty string; the DataRow path
 * and the parameterless constructor do not.
 */
using System;
using System.Data;

namespace NORDENIX.MODEL.SubjectAllocation
{
    public class StudentAllocationResult
    {
        private string _studentNumber;
        private string _subjectGroupCode;
        private bool _manualAssignment;
        private int _subjectSeq;
        private bool _fixed;

        public StudentAllocationResult()
        {

        }
        public StudentAllocationResult(string studentNumber, string subjectGroupCode)
        {
            _studentNumber = studentNumber == null ? "" : studentNumber;
            _subjectGroupCode = subjectGroupCode;
            _manualAssignment = false;
            // This overload marks the sequence as unset with -1; the overloads that take
            // manualAssignment but no subjectSeq leave it at the int default of 0 instead.
            _subjectSeq = -1;
            _fixed = false;
        }
        
        public StudentAllocationResult(string studentNumber, string subjectGroupCode, bool manualAssignment)
        {
            _studentNumber = studentNumber == null ? "" : studentNumber;
            _subjectGroupCode = subjectGroupCode;
            _manualAssignment = manualAssignment;
            _fixed = false;
            
        }

        public StudentAllocationResult(string studentNumber, string subjectGroupCode, bool manualAssignment, int subjectSeq)
        {
            _studentNumber = studentNumber == null ? "" : studentNumber;
            _subjectGroupCode = subjectGroupCode;
            _manualAssignment = manualAssignment;
            _subjectSeq = subjectSeq;
            _fixed = false;
        }

        /// <summary>
        /// Like the three-argument overload, this leaves SubjectSeq at 0; pinned is stored in the
        /// field behind the Pinned property.
        /// </summary>
        public StudentAllocationResult(string studentNumber, string subjectGroupCode, bool manualAssignment, bool pinned)
        {
            _studentNumber = studentNumber == null ? "" : studentNumber;
            _subjectGroupCode = subjectGroupCode;
            _manualAssignment = manualAssignment;
            _fixed = pinned;
        }

        public StudentAllocationResult(string studentNumber, string subjectGroupCode, bool manualAssignment, 
                                        int subjectSeq, bool pinned)
        {
            _studentNumber = studentNumber == null ? "" : studentNumber;
            _subjectGroupCode = subjectGroupCode;
            _manualAssignment = manualAssignment;
            _subjectSeq = subjectSeq;
            _fixed = pinned;
        }

        /// <summary>
        /// Student number and group code come through as string, so DBNull gives null with no
        /// empty-string substitution; Manual_Assignment and Subject_Seq are converted without a
        /// DBNull check and throw InvalidCastException on a null cell.
        /// </summary>
        public StudentAllocationResult(DataRow dataRow)
        {
            _studentNumber = dataRow["Student_Number"] as string;
            _subjectGroupCode = dataRow["Subject_Group_Code"] as string;
            _manualAssignment = System.Convert.ToBoolean(dataRow["Manual_Assignment"]);
            _subjectSeq = System.Convert.ToInt32(dataRow["Subject_Seq"]);
            // Fixed is the one nullable column handled here: the && short-circuits, so a DBNull
            // cell yields false without calling Convert.ToBoolean.
            _fixed = dataRow["Fixed"] != System.DBNull.Value && System.Convert.ToBoolean(dataRow["Fixed"]);
        }

        public string StudentNumber
        {
            get
            {
                return _studentNumber;
            }
            set
            {
                _studentNumber = value == null ? "" : value;
            }
        }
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
        public bool ManualAssignment
        {
            get
            {
                return _manualAssignment;
            }
            set
            {
                _manualAssignment = value;
            }
        }

        /// <summary>
        /// Pinned reads and writes _fixed, so the constructors' pinned argument and the Fixed
        /// column land in the same field.
        /// </summary>
        public bool Pinned
        {
            get
            {
                return _fixed;
            }
            set
            {
                _fixed = value;
            }
        }
        public int SubjectSeq
        {
            get
            {
                return _subjectSeq;
            }
            set
            {
                _subjectSeq = value;
            }
        }
    }
}
