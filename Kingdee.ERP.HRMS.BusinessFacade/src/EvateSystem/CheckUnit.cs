/*
 * Represents an evaluation check unit by its GUID alone. Every property creates a fresh
 * CheckUnitDBInfo or CheckUnitDBUpdate on each access, so nothing is cached and setters take
 * effect at once. Static methods create, drop and look up units, including the unit an employee
 * belongs to at a given time. The collection properties wrap query results for members and for
 * target, evaluation and plan periods.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
    /// <summary>
    /// 考核单位
    /// </summary>
    public class CheckUnit
    {
        /// <summary>
        /// The only state held. Name, category, principal and the collections are never stored
        /// here.
        /// </summary>
        private Guid m_id;

        public CheckUnit(Guid id)
        {
            m_id = id;
        }

        public Guid ID
        {
            get
            {
                return m_id;
            }
        }

        /// <summary>
        /// Each read is a separate query, so two reads can differ if the stored name changes in
        /// between.
        /// </summary>
        public string Name
        {
            get
            {
                CheckUnitDBInfo dbinfo = new CheckUnitDBInfo();
                return dbinfo.GetName(m_id);
            }
            set
            {
                CheckUnitDBUpdate dbupdate = new CheckUnitDBUpdate();
                dbupdate.SetCheckUnitName(m_id, value);
            }
        }

        public string Category
        {
            get
            {
                CheckUnitDBInfo dbinfo = new CheckUnitDBInfo();
                return dbinfo.GetCategory(m_id);
            }
            set
            {
                CheckUnitDBUpdate dbupdate = new CheckUnitDBUpdate();
                dbupdate.SetCheckUnitCategory(m_id, value);
            }
        }

        public Framework BelongOrgFramework
        {
            get
            {
                CheckUnitDBInfo dbinfo = new CheckUnitDBInfo();
                return Framework.GetFramework(dbinfo.GetOrgFrameWorkID(m_id));
            }
        }

        public Guid PrincipalID
        {
            get
            {
                CheckUnitDBInfo dbinfo = new CheckUnitDBInfo();
                return dbinfo.GetPrincipalID(m_id);
            }
            set
            {
                CheckUnitDBUpdate dbupdate = new CheckUnitDBUpdate();
                dbupdate.SetPrincipalID(m_id, value);
            }
        }


        public string Principal
        {
            get
            {
                // Returns an empty string when no principal is set. PrincipalID is read twice, so
                // a set principal costs two ID lookups plus the Employee name lookup.
                if (PrincipalID == Guid.Empty)
                {
                    return "";
                }
                Employee objEmployee = new Employee(PrincipalID);
                return objEmployee.Name;
            }
        }

        /// <summary>
        /// A new collection is built from the query on every read, so it reflects the members at
        /// that moment.
        /// </summary>
        public CheckMemberCollection Members
        {
            get
            {
                //获得考核成员编号集合
                CheckUnitDBInfo dbinfo = new CheckUnitDBInfo();
                CheckMemberCollection members = new CheckMemberCollection(dbinfo.GetMembers(m_id));

                return members;
            }
        }

        public TargetPeriodCollection TargetPeriods
        {
            get
            {
                CheckUnitDBInfo dbinfo = new CheckUnitDBInfo();
                TargetPeriodCollection members = new TargetPeriodCollection(dbinfo.GetTargetPeriods(m_id));
                return members;
            }
        }

        public EvaluationPeriodCollection EvaluationPeriods
        {
            get
            {
                CheckUnitDBInfo dbinfo = new CheckUnitDBInfo();
                EvaluationPeriodCollection members = new EvaluationPeriodCollection(dbinfo.GetEvaluationPeriods(m_id));
                return members;
            }
        }

        public PlanPeriodCollection PlanPeriods
        {
            get
            {
                CheckUnitDBInfo dbinfo = new CheckUnitDBInfo();
                PlanPeriodCollection members = new PlanPeriodCollection(dbinfo.GetPlanPeriods(m_id));
                return members;
            }
        }

        public bool EmpIsExist(Guid empid)
        {
            // Counts the BM_CheckedEmp rows that link this unit and the employee. Returns true
            // only when a row comes back with a count above zero.
            string sqlcmd = "Select Count(*) From BM_CheckedEmp Where CheckUnitID = '" + m_id.ToString() + "' And EmpID = '" + empid.ToString() + "'";
            DataTable dt = BusinessFacade.TrainingSystem.ActivityBase.GetDataTable(sqlcmd);
            if (dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0)
            {
                return true;
            }
            else
            {

                return false;
            }
        }

        /// <summary>
        /// Guid.Empty gives null. Any other ID gets a wrapper without checking that the unit
        /// exists, so a wrong ID is not detected here.
        /// </summary>
        static public CheckUnit GetCheckUnit(Guid id)
        {
            if (id == Guid.Empty)
            {
                return null;
            }
            return new CheckUnit(id);
        }

        static public CheckUnitCollection GetCheckUnits(string code)
        {
            CheckUnitDBInfo dbinfo = new CheckUnitDBInfo();
            CheckUnitCollection checkunits = new CheckUnitCollection(dbinfo.GetCheckUnits(code));
            return checkunits;
        }

        static public FrameworkCollection GetFrameworks()
        {
            CheckUnitDBInfo dbinfo = new CheckUnitDBInfo();
            return new FrameworkCollection(dbinfo.GetFrameworks());
        }



        static public Guid CreateCheckUnit(string name, string category, Guid orgframeworkid, string code)
        {
            CheckUnitDBUpdate dbupdate = new CheckUnitDBUpdate();
            return dbupdate.CreateCheckUnit(name, category, orgframeworkid, code);
        }

        static public void DropCheckUnit(Guid checkunitid)
        {
            CheckUnitDBUpdate dbupdate = new CheckUnitDBUpdate();
            dbupdate.DropCheckUnit(checkunitid);
        }

        static public Guid HasName(string name, string code)
        {
            CheckUnitDBInfo dbinfo = new CheckUnitDBInfo();
            return dbinfo.HasName(name, code);
        }

        /// <summary>
        /// 得到当前职员的考核单位
        /// </summary>
        /// <param name="empid"></param>
        /// <returns></returns>
        static public CheckUnit GetCheckUnit(Guid empid, DateTime currenttime)
        {
            CheckUnitDBInfo dbinfo = new CheckUnitDBInfo();
            Guid checkunitid = dbinfo.GetCheckUnitID(empid, currenttime);
            return GetCheckUnit(checkunitid);
        }
    }
}
