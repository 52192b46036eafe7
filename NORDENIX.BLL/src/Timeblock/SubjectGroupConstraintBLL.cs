/*
 * Gives the time-block code access to subject group constraint rows through
 * SubjectGroupConstraintDAL. Reads run against the database from GetDataBase, and writes go
 * through TransactionalAccessTemplateMethod with the DAL call as the delegate.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.DAL.Timeblock;
using NORDENIX.MODEL.Timeblock;
using System.Data;
using System.Data.Common;

namespace NORDENIX.BLL.Timeblock
{
    public class SubjectGroupConstraintBLL : BaseBLL
    {
        private SubjectGroupConstraintDAL _subjectGroupConstraintDAL;

        public SubjectGroupConstraintBLL()
        {
            this._subjectGroupConstraintDAL = new SubjectGroupConstraintDAL();
        }
        protected override Database GetDataBase()
        {
            return this._subjectGroupConstraintDAL.CreateDB();
        }

        /// <summary>
        /// Each row pairs Subject_Group_Code_1 and Subject_Group_Code_2 with an Action;
        /// GenerateTimeBlockBLL reads S as same block and D as different blocks.
        /// </summary>
        public DataTable GetSubjectGroupConstraints()
        {
            return this._subjectGroupConstraintDAL.GetSubjectGroupConstraints(GetDataBase());
        }

        public DataTable GetElectiveSubjectsForSubjectGroupConstraint()
        {
            return this._subjectGroupConstraintDAL.GetElectiveSubjectsForSubjectGroupConstraint(GetDataBase());
        }

        public DataTable GetCombineSubjectElectiveSubjectCodes(string electiveSubjectCode)
        {
            return this._subjectGroupConstraintDAL.GetCombineSubjectElectiveSubjectCodes(electiveSubjectCode, GetDataBase());
        }

        public bool GetOfferByOptionCode(string optionCode)
        {
            return this._subjectGroupConstraintDAL.GetOfferByOptionCode(optionCode, GetDataBase());
        }

        /// <summary>
        /// The insert runs as the single step of a transaction and returns the DAL's success flag.
        /// </summary>
        public bool InsertSubjectGroupConstraint(SubjectGroupConstraint subjectGroupConstraint)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return this._subjectGroupConstraintDAL.InsertSubjectGroupConstraint(subjectGroupConstraint, database, dbTransaction);
            });
        }

        /// <summary>
        /// Calls the DAL delete of all subject group constraint rows inside one transaction and
        /// returns its success flag.
        /// </summary>
        public bool DeleteAllBlocks()
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return this._subjectGroupConstraintDAL.DeleteAllSubjectGroupConstraints(database, dbTransaction);
            });
        }
    }
}
