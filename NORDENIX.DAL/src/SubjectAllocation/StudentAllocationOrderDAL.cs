using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.DAL.StudentInformation;
using NORDENIX.DAL.StudentOptions;
using NORDENIX.MODEL.SubjectAllocation;

namespace NORDENIX.DAL.SubjectAllocation
{
    /// <summary>
    /// This class contains all the methods for data layer operations related
    /// to AC_STU_ALLOCATION_ORDER.
    /// </summary>
    public class StudentAllocationOrderDAL : BaseDAL
    {
        #region StoredProcedure names

        private const string _SPInsertOptionAllocationOrder = "AccessControl_InsertStudentAllocationOrder";
        private const string _SPGetOptionAllocationOrder = "AccessControl_GetStudentAllocationOrder";
        private const string _SPDeleteAllOptionAllocationOrder = "AccessControl_DeleteAllStudentAllocationOrder";
        private const string _SPDeleteAllocationOrderByOption = "AccessControl_DeleteStudentAllocationOrderByOptionCode";

        #endregion

        #region CreateDB_InsertDbParameters_UpdateDbParameters_DeleteDbParameters

        /// <summary>
        /// This method creates a Database instance.
        /// </summary>
        public Database CreateDB()
        {
            return CreateMainDB();
        }

        /// <summary>
        /// This method creates Rank parameter.
        /// </summary>
        public static OleDbParameter CreateRankDbParameter(int rank)
        {
            // This creates @Rank, which none of the shown commands use. It is public for other
            // callers.
            OleDbParameter RankDbParameter = new OleDbParameter("@Rank", OleDbType.Integer);
            RankDbParameter.Value = rank;
            return RankDbParameter;
        }

        /// <summary>
        /// This method creates AllocationOrder parameter.
        /// </summary>
        public static OleDbParameter CreateAllocationOrderDbParameter(int allocationOrder)
        {
            // The allocation order is stored as a 32-bit integer. Lower or higher values carry
            // whatever ranking the allocation step assigns.
            OleDbParameter AllocationOrderDbParameter = new OleDbParameter("@Allocation_Order", OleDbType.Integer);
            AllocationOrderDbParameter.Value = allocationOrder;
            return AllocationOrderDbParameter;
        }

        /// <summary>
        /// This method get a student allocation order.
        /// </summary>
        public DataTable GetStudentAllocationOrderByOption(Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetOptionAllocationOrder);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// This method inserts a new record to database.
        /// </summary>
        public bool Insert(StudentAllocationOrderByOption studentAllocationOrder, Database database,
                                            DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertOptionAllocationOrder);
            // The parameter builders come from the student and selected-option DALs, so the length
            // and trim rules for these values are set in those classes.
            dbCommand.Parameters.Add(StudentParticularDAL.CreateStudentNumberDbParameter(studentAllocationOrder.StudentNumber));
            dbCommand.Parameters.Add(StudentSelectedOptionDAL.CreateOptionCodeDbParameter(studentAllocationOrder.OptionCode));
            // Parameter order matters because OleDb binds by position: student number, option
            // code, allocation order, then the common fields.
            dbCommand.Parameters.Add(CreateAllocationOrderDbParameter(studentAllocationOrder.AllocationOrder));
            AddCommonField(dbCommand);
            // Exactly one inserted row means success. Duplicate keys or procedure errors surface
            // as exceptions from ExecuteNonQuery.
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        /// <summary>
        /// This method deletes all student allocation orders.
        /// </summary>
        public bool DeleteAllOptionAllocationOrder(Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllOptionAllocationOrder);
            // The check is >= 0, so clearing a table that is already empty still returns true.
            // This makes a bulk reset repeatable inside a larger transaction.
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) >= 0);
        }

        /// <summary>
        /// This method deletes all student allocation orders by option code.
        /// </summary>
        public bool DeleteAllocationOrderByOption(string optionCode, Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllocationOrderByOption);
            dbCommand.Parameters.Add(StudentSelectedOptionDAL.CreateOptionCodeDbParameter(optionCode));
            // The same >= 0 rule applies here. An option with no stored orders still counts as
            // deleted.
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) >= 0);
        }

        #endregion
    }
}
