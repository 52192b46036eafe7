/*
 * Holds the report generators offered to the viewer, each created once, in a fixed order, when
 * this object is built.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.COMMON;
using System.Collections.Generic;

namespace NORDENIX.BLL.Report
{
    public class ReportItemBLL : BaseBLL
    {
        /// <summary>
        /// Each generator is a single instance for this object's lifetime, so generators that cache
        /// their data sources keep them between reads; the setter replaces the whole list.
        /// </summary>
        List<IReportGenerator> _generators;

        public List<IReportGenerator> Generators { get => _generators; set => _generators = value; }

        public ReportItemBLL()
        {
            _generators = new List<IReportGenerator>() {
                new TimeBlockWithSatisfactionRateReportGenerator(),
                new ElectiveSubjectStatisticReportGenerator(),
                new ListOfStudentsForElectiveSubjectsReportGenerator(),
                new ListOfStudentOptionsInPriorityOrderReportGenerator(),
                new VacanciesOfElectiveSubjectsReportGenerator(),
                new ListOfInsufficientElectiveSubjectAllocationReportGenerator(),
                new ListOfStudentsWithSelectedOptionsReportGenerator(),
                new ListOfStudentsWithSubjectAllocationReportGenerator(),
            };
        }

        /// <summary>
        /// Returns null because this class runs no queries itself; the generators use their own BLL
        /// objects.
        /// </summary>
        protected override Database GetDataBase()
        {
            return null;
        }
    }
}
