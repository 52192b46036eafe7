/*
 * Business logic for offer options: reads, two lazily cached sorted maps, offer checks and
 * updates. Each read gets a fresh Database from GetDataBase. The offer checks filter the joined
 * option and elective subject table in memory with DataTable.Select. Writes run in their own
 * transaction through TransactionalAccessTemplateMethod, or join a caller's transaction through
 * the overloads that take a Database and DbTransaction. Withdrawing a single option also removes
 * its student allocation orders in the same transaction.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.DAL.Preparation;
using NORDENIX.DAL.SubjectAllocation;
using NORDENIX.MODEL.Preparation;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace NORDENIX.BLL.Preparation
{
    public class OfferOptionBLL : BaseBLL
    {
        private OfferOptionDAL _offerOptionDAL;
        /// <summary>
        /// Used only to delete allocation orders when an option is withdrawn.
        /// </summary>
        private StudentAllocationOrderDAL _studentAllocationOrderDAL;
        /// <summary>
        /// Filled on first access and never cleared in this class, so later writes through this
        /// object do not show up in it.
        /// </summary>
        private SortedList<string, OfferOption> _sortedListInOptionCode;
        /// <summary>
        /// Same lazy caching as the option code map, but holding only Type S options.
        /// </summary>
        private SortedList<string, OfferOption> _sortedListInSubjectCode;

        public OfferOptionBLL()
        {
            _offerOptionDAL = new OfferOptionDAL();
            _studentAllocationOrderDAL = new StudentAllocationOrderDAL();
        }

        public SortedList<string, OfferOption> SortedListInOptionCode
        {
            get
            {
                if (_sortedListInOptionCode == null)
                {
                    _sortedListInOptionCode = GetSortedListInOptionCode();
                }
                return _sortedListInOptionCode;
            }
        }

        public SortedList<string, OfferOption> SortedListInSubjectCode
        {
            get
            {
                if (_sortedListInSubjectCode == null)
                {
                    _sortedListInSubjectCode = GetSortedListInSubjectCode();
                }
                return _sortedListInSubjectCode;
            }
        }

        protected override Database GetDataBase()
        {
            return _offerOptionDAL.CreateDB();
        }

        public bool IsElectiveSubjectOptionReady()
        {
            // True when at least one row of the joined table has Offer set.
            return 0 < GetOfferOptionAndElectiveSubjects().Select("Offer = True").Length;
        }

        public bool IsOfferingCombinedOptions()
        {
            // True when an offered row's Offer_Option.Type is 'C'; the column is named with its
            // table prefix as the joined query returns it.
            return 0 < GetOfferOptionAndElectiveSubjects().Select("Offer = True and Offer_Option.Type = 'C'").Length;
        }

        public DataTable GetOfferOptions()
        {
            return _offerOptionDAL.GetOfferOptions(GetDataBase());
        }

        public DataTable GetOfferOptionsAndShortName()
        {
            return _offerOptionDAL.GetOfferOptionsAndShortName(GetDataBase());
        }

        public OfferOption GetOfferOptionByOptionCode(string optionCode)
        {
            return _offerOptionDAL.GetOfferOptionByOptionCode(optionCode, GetDataBase());
        }

        public DataTable GetOfferOptionAndElectiveSubjects()
        {
            return _offerOptionDAL.GetOfferOptionAndElectiveSubjects(GetDataBase());
        }

        public DataTable GetOfferOptionsByType(string type)
        {
            return _offerOptionDAL.GetOfferOptionsByType(type, GetDataBase());
        }

        public DataTable GetUnsortedElectiveSubjectCodes()
        {
            return _offerOptionDAL.GetUnsortedElectiveSubjectCodes(GetDataBase());
        }

        public DataTable GetSortedElectiveSubjectCodes()
        {
            return _offerOptionDAL.GetSortedElectiveSubjectCodes(GetDataBase());
        }

        public DataTable GetOfferOptionByElectiveSubjectCode(string electiveSubjectCode)
        {
            return _offerOptionDAL.GetOfferOptionByElectiveSubjectCode(electiveSubjectCode, GetDataBase());
        }

        /// <summary>
        /// Checks the offered rows' Option_Code against a fixed set of codes and returns true on
        /// the first match. An empty table gives false.
        /// </summary>
        public bool HasOfferM1M2()
        {
            HashSet<string> set = new HashSet<string>(new string[] {
                                        "M11",
                                        "M12",
                                        "M13",
                                        "M19",
                                        "M21",
                                        "M12",
                                        "M22",
                                        "M23",
                                        "M29"
                                    });;


            var optionList = GetOfferOptionAndElectiveSubjects().Select("Offer = True");

            var flag = false;
            foreach (var row in optionList)
            {
                if (set.Contains(row["Option_Code"].ToString()))
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }

        /// <summary>
        /// Only Type S options are kept, keyed by elective subject code. SortedList.Add throws if
        /// two such options share one code.
        /// </summary>
        public SortedList<string, OfferOption> GetSortedListInSubjectCode()
        {
            SortedList<string, OfferOption> sortedList = new SortedList<string, OfferOption>();
            foreach (DataRow row in GetOfferOptions().Rows)
            {
                OfferOption offerOption = new OfferOption(row);
                if (offerOption.Type == OfferOptionType.S)
                {
                    sortedList.Add(offerOption.ElectiveSubjectCode, offerOption);
                }
            }
            return sortedList;
        }

        /// <summary>
        /// Holds all option types, keyed by option code; a duplicate option code throws on Add.
        /// </summary>
        public SortedList<string, OfferOption> GetSortedListInOptionCode()
        {
            SortedList<string, OfferOption> sortedList = new SortedList<string, OfferOption>();
            foreach (DataRow row in GetOfferOptions().Rows)
            {
                OfferOption offerOption = new OfferOption(row);
                sortedList.Add(offerOption.OptionCode, offerOption);
            }
            return sortedList;
        }

        /// <summary>
        /// Goes through the shared-transaction Insert, so both paths call the same DAL method.
        /// </summary>
        public bool InsertOfferOption(OfferOption offerOption)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return Insert(offerOption, database, dbTransaction);
            });
        }

        public bool Insert(OfferOption offerOption, Database database, DbTransaction dbTransaction)
        {
            return _offerOptionDAL.InsertOfferOption(offerOption, database, dbTransaction);
        }

        // for Offer Option
        public bool UpdateOfferOption(List<OfferOption> offerOptions)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (OfferOption offerOption in offerOptions)
                {
                    if (!(_offerOptionDAL.UpdateOfferOption(offerOption, database, dbTransaction)))
                    {
                        return false;
                    }
                }
                return true;
            });
        }

        public bool UpdateOfferOption(OfferOption offerOption)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _offerOptionDAL.UpdateOfferOption(offerOption, database, dbTransaction);
            });
        }

        public bool Update(OfferOption offerOption, Database database, DbTransaction dbTransaction)
        {
            return _offerOptionDAL.UpdateOfferOption(offerOption, database, dbTransaction);
        }

        // for Offer Option and Elective Subject
        public bool UpdateOfferOptionByOptionCode(OfferOption offerOption)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                bool isSuccess = true;
                if (!offerOption.Offer)
                {
                    isSuccess = _studentAllocationOrderDAL.DeleteAllocationOrderByOption(offerOption.OptionCode, database, dbTransaction);
                }

                if (isSuccess)
                {
                    isSuccess = _offerOptionDAL.UpdateOfferOptionByOptionCode(offerOption, database, dbTransaction);
                }

                return isSuccess;
            });
        }

        /// <summary>
        /// Updates the options in order and stops at the first failure. Unlike the single-option
        /// version, it does not delete allocation orders for withdrawn options.
        /// </summary>
        public bool UpdateOfferOptionsByOptionCode(IEnumerable<OfferOption> offerOptions)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                bool isSuccess = true;
                foreach (OfferOption offerOption in offerOptions)
                {
                    isSuccess = _offerOptionDAL.UpdateOfferOptionByOptionCode(offerOption, database, dbTransaction);
                    if (!isSuccess)
                    {
                        break;
                    }
                }

                return isSuccess;
            });
        }


        /// <summary>
        /// Joins the caller's transaction; ElectiveSubjectBLL.Import uses it to remove the offer
        /// option of a deleted subject.
        /// </summary>
        public bool Delete(string optionCode, Database database, DbTransaction dbTransaction)
        {
            return _offerOptionDAL.DeleteOfferOption(optionCode, database, dbTransaction);
        }

        public bool DeleteOfferOption(string optionCode)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _offerOptionDAL.DeleteOfferOption(optionCode, database, dbTransaction);
            });
        }
    }
}
