/*
 * Holds creation and last-update audit data, both dates and user names, for models to inherit,
 * filled either from explicit values or from a DataRow with columns CreatedDate, CreatedBy,
 * LastUpdatedDate and LastUpdatedBy.
 */
using System;
using System.Data;

namespace NORDENIX.MODEL
{
    public class BaseModel
    {
        private DateTime _createdDate;
        private string _createdBy;
        private DateTime _lastUpdatedDate;
        private string _lastUpdatedBy;

        public BaseModel() { }
        public BaseModel(DateTime createdDate
            , string createdBy
            , DateTime lastUpdatedDate
            , string lastUpdatedBy)
        {
            _createdDate = createdDate;
            _createdBy = createdBy;
            _lastUpdatedDate = lastUpdatedDate;
            _lastUpdatedBy = lastUpdatedBy;
        }

        /// <summary>
        /// Each of the four columns must exist in the row's table, because the DataRow indexer
        /// throws for an unknown column name. A DBNull value only skips the assignment, so that
        /// member keeps its default: DateTime.MinValue for a date, null for a name.
        /// </summary>
        public BaseModel(DataRow dataRow)
        {
            if (dataRow["CreatedDate"] != DBNull.Value)
            {
                _createdDate = Convert.ToDateTime(dataRow["CreatedDate"]);
            }

            if (dataRow["CreatedBy"] != DBNull.Value)
            {
                _createdBy = dataRow["CreatedBy"].ToString();
            }

            if (dataRow["LastUpdatedDate"] != DBNull.Value)
            {
                _lastUpdatedDate = Convert.ToDateTime(dataRow["LastUpdatedDate"]);
            }

            if (dataRow["LastUpdatedBy"] != DBNull.Value)
            {
                _lastUpdatedBy = dataRow["LastUpdatedBy"].ToString();
            }
        }


        public DateTime CreatedDate
        {
            get => _createdDate; set => _createdDate = value;
        }

        public string CreatedBy
        {
            get => _createdBy; set => _createdBy = value;
        }
        public DateTime LastUpdatedDate
        {
            get => _lastUpdatedDate; set => _lastUpdatedDate = value;
        }
        public string LastUpdatedBy
        {
            get => _lastUpdatedBy; set => _lastUpdatedBy = value;
        }
    }
}
