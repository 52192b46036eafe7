/*
 * Builds an in-memory, symmetric conflict relation between elective subject codes from the
 * parent/child rows that CombineElectiveSubjectTreeBLL returns. It then answers whether two codes
 * conflict, or whether one code conflicts with a set of codes or subject groups. The constructor
 * fills a dictionary that maps each code to the set of codes linked to it, and the query methods
 * only read it. Only direct links count: rows A–B and B–C make A conflict with B and B with C, but
 * not A with C.
 */
using NORDENIX.BLL.Preparation;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Preparation;
using NORDENIX.RESOURCE;
using System;
using System.Collections.Generic;
using System.Data;

namespace NORDENIX.BLL.Preparation
{
    public class CombineElectiveSubjectTreeCollection
    {
        // (Subject to introduce Conflict)-[Subject being Conflicted with]
        private Dictionary<string, Dictionary<string, DBNull>> combineElectiveSubjectTrees;

        /// <summary>
        /// create value with bll
        /// </summary>
        /// <param name="bll">combineElectiveSubjectTreeBLL</param>
        public CombineElectiveSubjectTreeCollection(CombineElectiveSubjectTreeBLL bll)
        {
            // The inner dictionaries serve as sets: only their keys matter, and every value is
            // DBNull.Value.
            this.combineElectiveSubjectTrees = new Dictionary<string, Dictionary<string, DBNull>>();

            // Add Multiple
            DataTable combineElectiveSubjectTreeTable = bll.GetCombineElectiveSubjectTrees();
            // With no table the relation stays empty, so IsConflicted is true only for identical
            // codes.
            if (combineElectiveSubjectTreeTable == null)
            {
                return;
            }
            foreach (DataRow combineElectiveSubjectTreeRow in combineElectiveSubjectTreeTable.Rows)
            {
                string parent_Elective_Subject_Code = combineElectiveSubjectTreeRow["Parent_Elective_Subject_Code"] as string;
                string elective_Subject_Code = combineElectiveSubjectTreeRow["Elective_Subject_Code"] as string;
                // Each row is stored in both directions so lookups work whichever code is passed
                // first; a row with parent P and child C gives P→{C} and C→{P}. A repeated row
                // only reassigns existing keys, so duplicates add nothing.
                if (!this.combineElectiveSubjectTrees.ContainsKey(parent_Elective_Subject_Code))
                {
                    this.combineElectiveSubjectTrees[parent_Elective_Subject_Code] = new Dictionary<string, DBNull>();
                }
                this.combineElectiveSubjectTrees[parent_Elective_Subject_Code][elective_Subject_Code] = DBNull.Value;
                if (!this.combineElectiveSubjectTrees.ContainsKey(elective_Subject_Code))
                {
                    this.combineElectiveSubjectTrees[elective_Subject_Code] = new Dictionary<string, DBNull>();
                }
                this.combineElectiveSubjectTrees[elective_Subject_Code][parent_Elective_Subject_Code] = DBNull.Value;
            }
        }

        /// <summary>
        /// check if conflicted
        /// </summary>
        /// <param name="subjectCodeX">subject code X</param>
        /// <param name="subjectCodeY">subject code Y</param>
        /// <returns></returns>
        public bool IsConflicted(string subjectCodeX, string subjectCodeY)
        {
            // A code always conflicts with itself, even when it appears in no row.
            if (subjectCodeX == subjectCodeY)
            {
                return true;
            }
            // Both checks are needed because a code that never appeared in a row has no inner set
            // to look in.
            return this.combineElectiveSubjectTrees.ContainsKey(subjectCodeX) && this.combineElectiveSubjectTrees[subjectCodeX].ContainsKey(subjectCodeY);
        }

        /// <summary>
        /// check if conflits with any with SubjectGroup
        /// </summary>
        /// <param name="subjectCode">subject code</param>
        /// <param name="subjectGroups">subject group</param>
        /// <returns>bool</returns>
        public bool IsConflictedWithAny(string subjectCode, IEnumerable<SubjectGroup> subjectGroups)
        {
            // Compares against each group's SubjectGroupCode and stops at the first conflict; an
            // empty sequence gives false.
            foreach (SubjectGroup subjectGroup in subjectGroups)
            {
                if (IsConflicted(subjectCode, subjectGroup.SubjectGroupCode))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// check if conflits with subject code
        /// </summary>
        /// <param name="subjectCode">subject code</param>
        /// <param name="subjectCodes">subject code</param>
        /// <returns>bool</returns>
        public bool IsConflictedWithAny(string subjectCode, IEnumerable<string> subjectCodes)
        {
            // Same early-exit scan over plain codes; if subjectCode itself is in the list, that
            // entry counts as a conflict through the equality rule.
            foreach (string subjectCodeY in subjectCodes)
            {
                if (IsConflicted(subjectCode, subjectCodeY))
                {
                    return true;
                }
            }

            return false;
        }

    }
}
