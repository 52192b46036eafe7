/*
 * Records, for one student and option code, the position of that student in an allocation order,
 * built from values or from a DataRow; the setters apply no range check to the order.
 */
using System.Data;

namespace NORDENIX.MODEL.SubjectAllocation
{
    public class StudentAllocationOrderByOption
    {
        private string _studentNumber;
        private string _optionCode;
        private int _allocationOrder;

        public StudentAllocationOrderByOption(string studentNumber, string optionCode, int allocationOrder)
        {
            _studentNumber = studentNumber;
            _optionCode = optionCode;
            _allocationOrder = allocationOrder;
        }
        public StudentAllocationOrderByOption(DataRow dataRow)
        {
            _studentNumber = dataRow["Student_Number"] as string;
            _optionCode = dataRow["Option_Code"] as string;
            // Convert.ToInt32 throws InvalidCastException on a DBNull order cell, while the two
            // string columns read through as string simply become null.
            _allocationOrder = System.Convert.ToInt32(dataRow["Allocation_Order"]);
        }

        public string StudentNumber
        {
            get
            {
                return _studentNumber;
            }
            set
            {
                // Only this setter turns null into an empty string; neither constructor does, so
                // StudentNumber can still be null after construction.
                _studentNumber = value == null ? "" : value;
            }
        }
        public string OptionCode
        {
            get
            {
                return _optionCode;
            }
            set
            {
                _optionCode = value;
            }
        }
        public int AllocationOrder
        {
            get
            {
                return _allocationOrder;
            }
            set
            {
                _allocationOrder = value;
            }
        }
    }
}
