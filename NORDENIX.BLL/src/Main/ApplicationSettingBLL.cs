/*
 * Reads and writes application settings, each a record found by a string key, through
 * ApplicationSettingDAL; every lookup asks the DAL's CreateDB for the database again. Typed
 * properties each look up one fixed key, and helper methods turn the setting's string Value into
 * an int or an enum. Insert, Update and Delete pass a delegate to the base class's
 * TransactionalAccessTemplateMethod, which supplies the database and transaction.
 * UpdateSatisfactionRate and UpdatePassword first read the current setting, then change its Value
 * and write the same object back through Update.
 */
using NORDENIX.DAL;
using NORDENIX.DAL.Main;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.SubjectAllocation;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;

namespace NORDENIX.BLL.Main
{
    /// <summary>
    /// Business Logic Layer for ApplicationSetting Initialization For Version Controlling
    /// </summary>
    public class ApplicationSettingBLL : BaseBLL
    {
        //Section: Private DAL for each database
        private ApplicationSettingDAL _applicationSettingDAL;
        //Section: The application setting key
        private const string _NumTimeBlockParameterKey = "1000000001";
        private const string _NumSubjectStudentTakenParameterKey = "1000000002";
        /// <summary>
        /// Keys for the time-table parameters are not declared here; GetTimeTableParameters builds
        /// them at run time.
        /// </summary>
        private const string _AllocationMethodParameterKey = "1000000004";
        private const string _LastModifiedUserKey = "LastModify";
        private const string _UserPasswordKey = "UserPwd";
        private const string _CurrentSatRate = "CurSatRate";
        private const string _CurrentRating = "CurRating";

        //Constructor
        public ApplicationSettingBLL() //Constructor of ApplicationSettingBLL
        {
            // The single DAL instance serves every read and write of this object.
            _applicationSettingDAL = new ApplicationSettingDAL();
        }

        // Return the maximum timeblock of the session
        public ApplicationSetting NumTimeBlock
        {
            get
            {
                // Nothing is cached, so each get of this or any sibling property runs a new
                // lookup.
                return _applicationSettingDAL.GetApplicationSettingBySettingKey(_NumTimeBlockParameterKey, GetDataBase());
            }
        }

        // Return the maximum subject that student can take of the session
        public ApplicationSetting NumSubjectStudentTaken
        {
            get
            {
                return _applicationSettingDAL.GetApplicationSettingBySettingKey(_NumSubjectStudentTakenParameterKey, GetDataBase());
            }
        }

        // Return the way of allocation of the session
        public ApplicationSetting AllocationMethod
        {
            get
            {
                return _applicationSettingDAL.GetApplicationSettingBySettingKey(_AllocationMethodParameterKey, GetDataBase());
            }
        }

        // Return the last modified user name
        public ApplicationSetting LastModifiedUser
        {
            get
            {
                return _applicationSettingDAL.GetApplicationSettingBySettingKey(_LastModifiedUserKey, GetDataBase());
            }
        }

        public ApplicationSetting CurrentSatisfactionRate
        {
            get
            {
                return _applicationSettingDAL.GetApplicationSettingBySettingKey(_CurrentSatRate, GetDataBase());
            }
        }

        public ApplicationSetting CurrentRating
        {
            get
            {
                return _applicationSettingDAL.GetApplicationSettingBySettingKey(_CurrentRating, GetDataBase());
            }
        }

        /// <summary>
        /// Returns four settings in a fixed order, whose keys come from the loop below.
        /// </summary>
        public ApplicationSetting[] GetTimeTableParameters()
        {
            // Initialize
            ApplicationSetting[] result = new ApplicationSetting[4];

            // Get the data
            for (int i = 0; i < 4; ++i)
            {
                // The key is the prefix plus i + 4, so i = 0..3 gives "1000000014", "1000000015",
                // "1000000016" and "1000000017".
                result[i] = _applicationSettingDAL.GetApplicationSettingBySettingKey("100000001" + Convert.ToString(i + 4), GetDataBase());
            }

            return result;
        }

        //Return the Data program version of Database
        public ApplicationSetting GetVersionApplicationSetting()
        {
            return _applicationSettingDAL.GetApplicationSettingBySettingKey("Version", GetDataBase());
        }

        // Get the Database version
        public int GetVersion()
        {
            // The version is 0 when the setting is missing or its Value is not an integer, for
            // example "12" gives 12 but "1.2" gives 0.
            ApplicationSetting applicationSetting = GetVersionApplicationSetting();
            if (applicationSetting == null)
                return 0;
            int version;
            if (int.TryParse(applicationSetting.Value, out version))
                return version;
            return 0;
        }

        public AllocationMethodType GetAllocationMethod()
        {
            AllocationMethodType methodType;
            // A Value of "0" selects ByOverallRanking and any other integer, such as "1" or "5",
            // selects BySubjectQueue; a non-integer Value makes int.Parse throw.
            if (int.Parse(AllocationMethod.Value) == 0)
                methodType = AllocationMethodType.ByOverallRanking;
            else
                methodType = AllocationMethodType.BySubjectQueue;
            return methodType;
        }

        public BacktrackingStatus GetBacktrackingStatus()
        {
            // The parsed integer from the "CurState" setting is cast with no range check, so a
            // number outside the enum gives an unnamed enum value.
            return (BacktrackingStatus)int.Parse(this.BacktrackingStatusSetting.Value.ToString());
        }

        /// <summary>
        /// Get Distribution Option Code, return -1 if not found
        /// </summary>
        public AllocationDistributionOption GetDistributionOption()
        {
            // Any failure while reading or parsing, including a missing setting, gives None.
            ApplicationSetting distributionOptionSetting = DistributionOptionApplicationSetting;
            try
            {
                // A parsed number is cast to the enum without a range check, so only a parse or
                // read failure falls back to None.
                return (AllocationDistributionOption)int.Parse(distributionOptionSetting.Value.ToString());
            }
            catch (Exception)
            {
                return AllocationDistributionOption.None;
            }
        }

        /// <summary>
        /// A null argument stores an empty string for that setting.
        /// </summary>
        public void UpdateSatisfactionRate(decimal? satRate, decimal? rating)
        {
            ApplicationSetting satRateAs = CurrentSatisfactionRate;
            ApplicationSetting ratingAs = CurrentRating;

            // The rate is stored as a percentage: 0.8532 becomes 85.32, written as "85.32" under
            // "F". For null, the empty string is not IFormattable, so the format is ignored and ""
            // is stored.
            satRateAs.Value = string.Format("{0:F}", satRate.HasValue ? (object)(satRate.Value * 100) : "");
            // The rating is stored unscaled, for example 3.456 becomes "3.46".
            ratingAs.Value = string.Format("{0:F}", rating.HasValue ? (object)rating.Value : "");

            // The two settings are written in separate Update calls and their results are not
            // checked.
            Update(satRateAs);
            Update(ratingAs);
        }

        /// <summary>
        /// BySubjectQueue takes the implicit value 1, which matches the non-zero branch of
        /// GetAllocationMethod.
        /// </summary>
        public enum AllocationMethodType
        {
            ByOverallRanking = 0,
            BySubjectQueue
        }

        //Section: Public methods of different databases
        protected override Database GetDataBase()
        {
            // BaseBLL uses this override to obtain the database for its transactional template.
            return _applicationSettingDAL.CreateDB();
        }

        /// <summary>
        /// These four properties go through the public key lookup below, each with its own short
        /// key.
        /// </summary>
        public ApplicationSetting MandatoryBlockCodeApplicationSetting { get { return GetApplicationSettingBySettingKey("MandaBlock"); } }
        public ApplicationSetting AlgorithmOptionApplicationSetting { get { return GetApplicationSettingBySettingKey("AlgOption"); } }
        public ApplicationSetting DistributionOptionApplicationSetting { get { return GetApplicationSettingBySettingKey("DisOption"); } }
        public ApplicationSetting BacktrackingStatusSetting { get { return GetApplicationSettingBySettingKey("CurState"); } }

        public DataTable GetSystemSettings()
        {
            return _applicationSettingDAL.GetApplicationSettings(GetDataBase());
        }

        /// <summary>
        /// Looks up any setting by key and returns whatever the DAL gives.
        /// </summary>
        public ApplicationSetting GetApplicationSettingBySettingKey(string settingKey)
        {
            return _applicationSettingDAL.GetApplicationSettingBySettingKey(settingKey, GetDataBase());
        }

        public bool Insert(ApplicationSetting applicationSetting)
        {
            // The DAL insert runs inside the base class's template with the database and
            // transaction it supplies; its bool result is returned.
            return TransactionalAccessTemplateMethod(new TransactionalAccessTemplateMethodAction(delegate (Database database, DbTransaction dbTransaction)
            {
                return _applicationSettingDAL.Insert(applicationSetting, database, dbTransaction);
            }));
        }

        public bool Update(ApplicationSetting applicationSetting)
        {
            return TransactionalAccessTemplateMethod(new TransactionalAccessTemplateMethodAction(delegate (Database database, DbTransaction dbTransaction)
            {
                return _applicationSettingDAL.Update(applicationSetting, database, dbTransaction);
            }));
        }

        public bool UpdatePassword(string newPassword)
        {
            // The password setting must already exist; when the lookup returns null, nothing is
            // inserted and false is returned.
            ApplicationSetting passwordApplicationSetting = _applicationSettingDAL.GetApplicationSettingBySettingKey(_UserPasswordKey, GetDataBase());
            if (passwordApplicationSetting != null)
            {
                // Only the output of Cryptography.Encrypt is stored, never the plain password.
                passwordApplicationSetting.Value = new NORDENIX.COMMON.Cryptography().Encrypt(newPassword);
                return Update(passwordApplicationSetting);
            }
            return false;
        }

        public bool Delete(string settingKey)
        {
            // The key is the only input; the DAL performs the delete inside the base class's
            // transaction.
            return TransactionalAccessTemplateMethod(new TransactionalAccessTemplateMethodAction(delegate (Database database, DbTransaction dbTransaction)
            {
                return _applicationSettingDAL.Delete(settingKey, database, dbTransaction);
            }));
        }
    }
}
