/*
 * Business logic for Form 3 subjects, passing each call to Form3SubjectDAL. Public writes run in
 * their own transaction through TransactionalAccessTemplateMethod, while the overloads that take a
 * Database and DbTransaction join a transaction the caller already holds.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.DAL.Preparation;
using NORDENIX.MODEL.Preparation;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace NORDENIX.BLL.Preparation
{
    public class Form3SubjectBLL : BaseBLL
    {
        private Form3SubjectDAL _form3SubjectDAL;

        public Form3SubjectBLL()
        {
            _form3SubjectDAL = new Form3SubjectDAL();
        }

        protected override Database GetDataBase()
        {
            return _form3SubjectDAL.CreateDB();
        }

        public DataTable GetForm3Subjects()
        {
            return _form3SubjectDAL.GetForm3Subjects(GetDataBase());
        }

        /// <summary>
        /// Lazy iterator: the query runs when enumeration starts, and it runs again on each new
        /// enumeration.
        /// </summary>
        public IEnumerable<Form3Subject> GetForm3SubjectsEnum()
        {
            DataTable dataTable = GetForm3Subjects();
            // A null table gives an empty sequence instead of an exception.
            if (dataTable == null)
            {
                yield break;
            }
            foreach (DataRow row in dataTable.Rows)
            {
                yield return new Form3Subject(row);
            }
        }
        
        public bool Insert(Form3Subject form3Subject)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _form3SubjectDAL.Insert(form3Subject, database, dbTransaction);
            });
        }
        
        /// <summary>
        /// Shares the caller's transaction, so nothing is committed until the caller commits.
        /// </summary>
        public bool Insert(Form3Subject form3Subject, Database database, DbTransaction dbTransaction)
        {
            return _form3SubjectDAL.Insert(form3Subject, database, dbTransaction);
        }

        public bool Delete(string form3SubjectCode)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _form3SubjectDAL.Delete(form3SubjectCode, database, dbTransaction);
            });
        }
        
        /// <summary>
        /// Removes every Form 3 subject within the caller's transaction.
        /// </summary>
        public bool DeleteAll(Database database, DbTransaction dbTransaction)
        {
            return _form3SubjectDAL.DeleteAll(database, dbTransaction);
        }
    }
}
