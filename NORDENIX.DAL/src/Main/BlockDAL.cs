using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.MODEL.Main;
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace NORDENIX.DAL.Main
{
    /// <summary>
    /// The Block DAL class
    /// </summary>
    public class BlockDAL : BaseDAL
    {
        #region Private Constant
        private const string _SPGetBlocks = "AccessControl_GetBlocks";
        private const string _SPInsertBlock = "AccessControl_InsertBlock";
        private const string _SPDeleteBlock = "AccessControl_DeleteBlock";
        private const string _SPDeleteAllBlocks = "AccessControl_DeleteAllBlocks";
        #endregion Private Constant
        #region Public Function
        /// <summary>
        /// Create a blank database object with the main database
        /// </summary>
        /// <returns>The database object</returns>
        public Database CreateDB()
        {
            return CreateMainDB();
        }
        #endregion Public Function
        #region Public static method

        /// <summary>
        /// Create the Block Code Parameter for database access
        /// </summary>
        /// <param name="blockCode">The value for "BlockCode"</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateBlockCodeDbParameter(string blockCode)
        {
            // Trim is called without a null check, so the block code must not be null. The value
            // is sent with length 10.
            return new OleDbParameter("@BlockCode", OleDbType.WChar, 10) { Value = blockCode.Trim() };
        }

        /// <summary>
        /// Create the Block Code Parameter for database access
        /// </summary>
        /// <param name="block">The Block</param>
        /// <returns>The OleDB parameter</returns>
        public static OleDbParameter CreateBlockCodeDbParameter(Block block)
        {
            // BlockCode on the model must not be null.
            return CreateBlockCodeDbParameter(block.BlockCode.Trim());
        }

        /// <summary>
        /// Create the Description Parameter for database access	
        /// </summary>
        /// <param name="block">The Block</param>
        /// <returns>The OleDB parameter</returns>
        private OleDbParameter CreateDescriptionDbParameter(Block block)
        {
            return new OleDbParameter("@Description", OleDbType.WChar, 255) { Value = block.Description };
        }

        /// <summary>
        /// Create the Number Of Classes Parameter for database access	
        /// </summary>
        /// <param name="block">The Block</param>
        /// <returns>The OleDB parameter</returns>
        private OleDbParameter CreateNumberOfClassesDbParameter(Block block)
        { 
            // Sent as an integer with no range check.
            return new OleDbParameter("@Number_Of_Classes", OleDbType.Integer) { Value = block.NumberOfClasses };
        }
        #endregion Public static method
        #region Public Database Access Method

        /// <summary>
        /// Gets all Blocks
        /// </summary>
        /// <param name="database">The Database Object</param>
        /// <returns>The blocks data table</returns>
        public DataTable GetBlocks(Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetBlocks);
            return (database.ExecuteDataSet(dbCommand).Tables[0]);
        }

        /// <summary>
        /// Insert an block
        /// </summary>
        /// <param name="block">The block</param>
        /// <param name="database">The Database Object</param>
        /// <param name="dbTransaction">The database transaction</param>
        /// <returns>True if success</returns>
        public bool InsertBlock(Block block, Database database, DbTransaction dbTransaction)
        {
            // The parameter order must match the procedure, because OLE DB binds by position.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertBlock);
            dbCommand.Parameters.Add(CreateBlockCodeDbParameter(block));
            dbCommand.Parameters.Add(CreateDescriptionDbParameter(block));
            dbCommand.Parameters.Add(CreateNumberOfClassesDbParameter(block));
            AddCommonField(dbCommand);
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        /// <summary>
        /// Deletes a block
        /// </summary>
        /// <param name="blockCode">The block code</param>
        /// <param name="database">The Database Object</param>
        /// <param name="dbTransaction">The database transaction</param>
        /// <returns>True if succeed</returns>
        public bool DeleteBlock(string blockCode, Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteBlock);
            // blockCode must not be null.
            dbCommand.Parameters.Add(CreateBlockCodeDbParameter(blockCode.Trim()));
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        /// <summary>
        /// Delete all blocks
        /// </summary>
        /// <param name="database">The Database Object</param>
        /// <param name="dbTransaction">The database transaction</param>
        /// <returns>True if succeed</returns>
        public bool DeleteAllBlocks(Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllBlocks);
            // Any number of affected rows, including none, counts as success; errors throw.
            database.ExecuteNonQuery(dbCommand, dbTransaction);
            return true;
        }
        #endregion Public Database Access Method
    }
}
