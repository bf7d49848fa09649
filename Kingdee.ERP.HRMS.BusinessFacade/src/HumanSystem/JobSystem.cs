/*
 * Represents a job system and the organizational unit that owns it, and wraps one DataRow that is
 * kept for the object's lifetime. The instance properties read that row on each access and parse
 * Guid and int values from their string forms. Static members ask JobSystemDB to create job
 * systems, link them to units and look them up, and they wrap each returned row in a JobSystem.
 * The list lookups return null rather than an empty list when nothing matches. ManageModel reads
 * and sets one system-wide management mode.
 */
using System;
using System.Data;
using System.Collections;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Utils;
using Kingdee.ERP.HRMS.Data;

using DataAccessExcepiton = Kingdee.ERP.HRMS.DataAccess.DataAccessExcepiton;
using DataAccess = Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 职务体系 中的摘要说明。
    /// </summary>
    public class JobSystem
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dataRow">数据模型</param>
        public JobSystem(DataRow dataRow)
        {
            // A null row is rejected here, but the columns are not checked, so a missing or empty
            // column only fails later in the property that reads it.
            if (dataRow == null) throw new ArgumentNullException();
            _rowCache = dataRow;
        }

        private DataRow _rowCache;

        /// <summary>
        /// 职务体系
        /// </summary>
        public Guid JobSystemID
        {
            get
            {
                // The value is parsed from its string form; a DBNull column gives an empty string,
                // and new Guid then throws FormatException.
                return new Guid(_rowCache["JobSystemID"].ToString());
            }
        }

        /// <summary>
        /// 职务体系名称
        /// </summary>
        public string JobSystemName
        {
            get
            {
                // Joins "[" with the unit name and a localized suffix that supplies the closing
                // bracket; for unit "HQ" the result starts "[HQ]".
                return "[" + _rowCache["UnitName"].ToString() + HRResource.GetResource("]职务体系" , "009004027324");
            }
        }

        /// <summary>
        /// 所属单位
        /// </summary>
        public Guid UnitID
        {
            get
            {
                return new Guid(_rowCache["UnitID"].ToString());
            }
        }

        /// <summary>
        /// 所属单位名称
        /// </summary>
        public string UnitName
        {
            get
            {
                return _rowCache["UnitName"].ToString();
            }
        }

        /// <summary>
        /// 所属单位类别
        /// </summary>
        public int UnitCategoryID
        {
            get
            {
                // int.Parse of the string form throws on DBNull or non-numeric text.
                return int.Parse(_rowCache["UnitCategoryID"].ToString());
            }
        }

        /// <summary>
        /// 职务体系管理模式
        /// </summary>
        public static JobSystemType ManageModel
        {
            get
            {
                #region sql
                // No filter is applied, so the mode is taken from whatever row comes first in
                // ORG_JobSystem.
                string strSql = @"
							Select Type From ORG_JobSystem 	
						";
                #endregion

                // 查询
                DataTable dtTmp;
                DbUtils.RunSelectCommand(strSql, out dtTmp);
                // With no row stored, the mode defaults to Centralized.
                if (dtTmp.Rows.Count <= 0)
                {
                    return JobSystemType.Centralized;
                }
                else
                {
                    int iTmp = DbUtils.GetInt32Value(dtTmp.Rows[0]["Type"]);
                    // The stored int is cast to the enum without a range check, so an unknown
                    // number becomes an undeclared JobSystemType value.
                    return (JobSystemType)iTmp;
                }
            }
            set
            {
                // Writing goes through JobSystemDB, while reading runs its own SQL above.
                JobSystemDB.SetJobSystemType((int)value);
            }
        }

        /// <summary>
        /// 创建职务体系
        /// </summary>
        /// <param name="compId">所属单位标识</param>
        /// <param name="copyJobSystemId">拷贝职务体系ID</param>
        public static void CreateJobSystem(Guid compId, Guid copyJobSystemId)
        {
            throw new Exception("\\TODO");
        }

        /// <summary>
        /// 创建职务体系
        /// </summary>
        /// <param name="compId">所属单位标识</param>
        public static void CreateJobSystem(Guid compId)
        {
            JobSystemDB.CreateJobSystem(compId);
        }

        /// <summary>
        /// 建立职务体系和单位关系 
        /// </summary>
        /// <param name="compId">要引用的单位ID</param>
        /// <param name="jobSystemKey">职务体系Key</param>
        public static void RefJobSystem(Guid compId, Guid jobSystemKey)
        {
            JobSystemDB.RefJobSystem(compId, jobSystemKey);
        }

        /// <summary>
        /// 获取职务体系关联的组织单元
        /// </summary>
        /// <param name="jobSystemKey">职务体系ID</param>
        /// <returns>关联的组织单元</returns>
        public static OrganizationalUnit GetOrgUnitByJobSystemKey(Guid jobSystemKey)
        {
            Guid unitId = JobSystemDB.GetOrgUnitByJobSystemKey(jobSystemKey);
            // An empty id means no unit references this job system, and that case throws instead
            // of returning null.
            if (unitId != Guid.Empty)
            {
                OrganizationalUnit orgUnit = OrganizationalUnit.GetOrganizationalUnit(unitId);
                return orgUnit;
            }
            else
            {
                throw new Exception("reference unit is null!");
            }
        }

        /// <summary>
        /// 获取职务体系包含的单位集合
        /// </summary>
        /// <param name="jobSystemKey">职务体系ID</param>
        /// <returns>org ArrayList集合</returns>
        public static ArrayList GetOrgUnitListByKey(Guid jobSystemKey)
        {
            ArrayList orgUnitList = new ArrayList();
            DataTable dt = JobSystemDB.GetOrgUnitListByKey(jobSystemKey);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each row's UnitId is parsed and loaded with its own GetOrganizationalUnit call,
                // one lookup per row.
                orgUnitList.Add(OrganizationalUnit.GetOrganizationalUnit(new Guid(dt.Rows[i]["UnitId"].ToString())));
            }

            return orgUnitList;
        }

        /// <summary>
        /// 获取职务体系集合
        /// </summary>
        /// <returns>JobSystem ArrayList集合</returns>
        public static ArrayList GetJobSystemList()
        {
            DataTable dtTmp = JobSystemDB.GetJobSystemList();
            // Callers get null, not an empty list, when no job system exists and must check for
            // it.
            if (dtTmp.Rows.Count <= 0) return null;
            ArrayList aryList = new ArrayList();
            for (int i = 0; i < dtTmp.Rows.Count; i++)
            {
                aryList.Add(new JobSystem(dtTmp.Rows[i]));
            }
            return aryList;
        }

        /// <summary>
        /// 单位获取职务体系
        /// </summary>
        /// <param name="unitId">单位ID</param>
        /// <returns>JobSystem对象</returns>
        public static JobSystem GetJobSystemByUnit(Guid unitId)
        {
            DataTable dtTmp = JobSystemDB.GetJobSystemByUnit(unitId);
            // If the unit matches several rows, only the first is used.
            if (dtTmp.Rows.Count <= 0) return null;
            return new JobSystem(dtTmp.Rows[0]);
        }

        /// <summary>
        /// 公司获取职务体系集合
        /// </summary>
        /// <param name="companyIds">公司ID集合 格式:{A,B,C}</param>
        /// <returns>JobSystem ArrayList集合</returns>
        public static ArrayList GetJobSystemListByCompanyIds(string companyIds)
        {
            // The id list is passed through unchanged in the {A,B,C} form given in the doc
            // comment, with no parsing here.
            DataTable dtTmp = JobSystemDB.GetJobSystemListByCompanyIds(companyIds);
            if (dtTmp.Rows.Count <= 0) return null;
            ArrayList aryList = new ArrayList();

            for (int i = 0; i < dtTmp.Rows.Count; i++)
            {
                aryList.Add(new JobSystem(dtTmp.Rows[i]));
            }
            return aryList;
        }

        /// <summary>
        /// 公司获取职务体系集合
        /// </summary>
        /// <param name="codes">公司编码，用","隔开</param>
        public static ArrayList GetJobSystemListByCompanyCode(string codes)
        {
            // The codes string is passed to JobSystemDB as given, and an empty result gives null.
            DataTable dtTmp = JobSystemDB.GetJobSystemListByCompanyCode(codes);
            if (dtTmp.Rows.Count <= 0) return null;
            ArrayList aryList = new ArrayList();

            for (int i = 0; i < dtTmp.Rows.Count; i++)
            {                
                aryList.Add(new JobSystem(dtTmp.Rows[i]));
            }
            return aryList;
        }

        /// <summary>
        /// 部门获取对应的 职务体系对象
        /// </summary>
        public static ArrayList GetJobSystemByUnitAryList(Guid unitId)
        {
            // Wraps the single lookup in a one-item list, and keeps the null-on-empty rule of the
            // other list methods.
            JobSystem jobSystem = GetJobSystemByUnit(unitId);
            ArrayList result = new ArrayList();

            if (jobSystem != null)
            {
                result.Add(jobSystem);
                return result;
            }
            else
            {
                return null;
            }



        }
    }
}
