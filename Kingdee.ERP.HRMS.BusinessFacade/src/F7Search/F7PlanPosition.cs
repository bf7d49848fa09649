/*
 * Supplies the F7 lookup over positions published for recruitment, returning recruit-position rows
 * joined to their activity, position and units, with an ID made of position ID, '*' and activity
 * ID. The three searches share one pattern. Each builds a base SELECT and lets MakeSelectSql add
 * configured columns. It then filters on publish status, undeleted positions and active units,
 * appends extra conditions or a position ID list, then an OR of organisation-code ranges and a
 * fixed order. An empty range list yields no rows. The helpers read one position inside an
 * activity and hand sub-position queries to Position.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    /// <summary>
    /// title:计划值为F7查询
    /// Version:3.0
    /// Create Date: 2006/4/24
    /// </summary>
    public class F7PlanPosition : F7Base
    {
        /// <summary>
        /// Dictionary type key returned by Type.
        /// </summary>
        private static readonly string TYPE = "planposition";
        public F7PlanPosition()
        {
        }

        #region F7Base的抽象属性

        /// <summary>
        /// 应返回一个新的F7Base子类的实例
        /// </summary>
        public override IF7Manager NewInstance
        {
            // Each call returns a new instance with no state carried over.
            get { return new F7PlanPosition(); }
        }

        /// <summary>
        /// 设置或获取F7数据字典类型
        /// </summary>
        public override string Type
        {
            get { return TYPE; }
        }

        /// <summary>
        /// 设置或获取F7查询的名称
        /// </summary>
        public override string Name
        {
            get { return HRResource.GetResource("计划值为F7查询", "009018052245"); }
        }

        /// <summary>
        /// 设置或获取F7查询的主键字段
        /// </summary>
        public override string PrimaryKeyField
        {
            // Matches the composite ID alias built in the SELECT, so a selected key has the form
            // positionId*activityId.
            get { return "ID"; }
        }


        /// <summary>
        /// 根据查询字段和值返回查询结果
        /// </summary>
        /// <param name="conditionField">F7配置文件，查询条件字段</param>
        /// <param name="conditionValue">F7配置文件，查询条件字段的值</param>
        /// <param name="xmlNode">F7配置文件，对应节点</param>
        /// <param name="rangs">权限控制范围path</param>
        /// <param name="conditionParams">自定义的SQL查询语句</param>
        /// <returns></returns>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            // Activities are joined through their recruit plan; the range check uses the plan's
            // unit (ou2), while the status filter uses the position's unit (ou1).
            string sSql = "";

            StringBuilder sbSelect = new StringBuilder();
            StringBuilder sbFrom = new StringBuilder();

            // RepNumber is ReqNumber plus ReqTempNumber; activityDate shows both dates as
            // yyyy-mm-dd joined by ' ~ ', since style 126 is ISO 8601 and char(10) keeps only the
            // date part.
            sbSelect.Append(@" 
							select 
							cast(op.ID as varchar(100))+'*'+cast(ra.ID as varchar(100)) AS ID, 
							ra.Name as activityName,
							convert(char(10),ra.StartDate,126) + ' ~ ' + convert(char(10),ra.EndDate,126) as activityDate,
							op.Name AS PositionName, 
							ou1.Name AS UnitName,
							rp.RepNumber
						 ");
            sbSelect = this.MakeSelectSql(sbSelect, xmlNode, conditionField);
            sbSelect.Append("\n");

            // The inner select on REC_RecruitPosition exists to compute RepNumber and expose the
            // columns the filters and ORDER BY use.
            sbFrom.Append(@"
				from REC_RecruitActivity ra 
				join REC_RecruitPlan rop on rop.ID = ra.RecruitPlanID 
				join 
				(
				select ID,activityID,UnitID,PositionID,AnnouceStatus,(ReqNumber+ReqTempNumber)as RepNumber,AnnouceType,CreateDate from REC_RecruitPosition
				) rp on ra.ID=rp.activityID
				JOIN ORG_Position op ON rp.PositionID = op.ID
				JOIN ORG_Unit ou1 ON rp.UnitID = ou1.ID 
				JOIN ORG_Unit ou2 ON rop.UnitID = ou2.ID
						");
            sbFrom.Append("\n");

            string sCondition = "";

            sbFrom.Append("\n");
            StringBuilder sbWhere = new StringBuilder();
            // AnnouceStatus is compared with the text '2'; MakeConditionSql then appends the
            // caller's field, value, compare mode and custom SQL.
            sbWhere.Append(" where rp.AnnouceStatus='2' and op.IsDelete = 0 and ou1.StatusID = 1 ");
            sbWhere = this.MakeConditionSql(sbWhere, conditionField, conditionValue, sCondition, conditionParams, strCompare);

            sSql = sbSelect.ToString() + sbFrom.ToString() + sbWhere.ToString();

            // Each range path has its quotes doubled and matches its own code or any code below it
            // after a dot. For example, rangs {"01","01.02"} give " and ( (ou2.code ='01' or
            // ou2.code like '01.%') or (ou2.code ='01.02' or ou2.code like '01.02.%'))". When the
            // last path is null or empty the text does not end in '))', so ' 1=0)' closes it with
            // a false term; an all-empty list becomes ' and ( 1=0)'.
            int len = rangs.Length;
            string strRange;
            if (len > 0)
            {
                strRange = " and (";
                for (int i = 0; i < len; i++)
                {
                    string a = rangs[i] != null ? rangs[i].Replace("'", "''") : null;
                    if (a != "" && a != string.Empty && a != null)
                    {
                        if (i == len - 1)
                        {
                            strRange = strRange + "(ou2.code ='" + a + "' or ou2.code like '" + a + ".%'))";
                        }
                        else
                        {
                            strRange = strRange + " (ou2.code ='" + a + "' or ou2.code like '" + a + ".%') or ";
                        }
                    }
                }
                if (!strRange.EndsWith("))")) strRange += " 1=0)";
                sSql = sSql + strRange;
            }
            else
            {
                // No range paths at all means no rows.
                sSql += "and 1=0";
            }
            sSql += " ORDER BY rp.AnnouceType ASC, rp.CreateDate DESC";
            DataTable dt;
            // Any failure of the query here yields an empty table instead of an exception; the
            // other two searches let errors reach the caller.
            try
            {
                // Reads run at read-uncommitted isolation, so rows from transactions not yet
                // committed can appear.
                DbUtils.RunSelectCommand(sSql, Isolation.ReadUncommitted, out dt);

            }
            catch
            {
                dt = new DataTable();
            }
            return dt;
        }
        /// <summary>
        /// 递归查询末级职位
        /// </summary>
        /// <param name="conditionSql"></param>
        /// <param name="xmlNode"></param>
        /// <param name="rangs"></param>
        /// <returns></returns>
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            // Unlike the other searches there is no recruit-plan join, so the range paths are
            // checked against the position's own unit (ou).
            string sSql = "";

            StringBuilder sbSelect = new StringBuilder();
            StringBuilder sbFrom = new StringBuilder();

            sbSelect.Append(@" 
							select 
							cast(op.ID as varchar(100))+'*'+cast(ra.ID as varchar(100)) AS ID, 
							ra.Name as activityName,
							convert(char(10),ra.StartDate,126) + ' ~ ' + convert(char(10),ra.EndDate,126) as activityDate,
							op.Name AS PositionName, 
							ou.Name AS UnitName,
							rp.RepNumber
						 ");
            sbSelect = this.MakeSelectSql(sbSelect, xmlNode, "");
            sbSelect.Append("\n");

            sbFrom.Append(@"
				from REC_RecruitActivity ra
				join 
				(
				select ID,activityID,UnitID,PositionID,AnnouceStatus,(ReqNumber+ReqTempNumber)as RepNumber,AnnouceType,CreateDate from REC_RecruitPosition
				) rp on ra.ID=rp.activityID
				JOIN ORG_Position op ON rp.PositionID = op.ID
				JOIN ORG_Unit ou ON rp.UnitID = ou.ID
				");
            sbFrom.Append("\n");
            sbFrom.Append("\n");
            sbFrom.Append("\n");
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(" where rp.AnnouceStatus='2' and op.IsDelete = 0 and ou.StatusID = 1 and  ");
			// conditionSql goes as-is inside IN (...), so it must be a list or subquery of
			// position IDs; an empty string gives 1=2 and no rows.
			if (conditionSql != "")
			{
                sbWhere.Append(" op.ID in ("+ conditionSql + ")");				
			}
			else
			{
				sbWhere.Append(" 1=2");//防止父类无值，显示所有职位
			}
			sSql = sbSelect.ToString() + sbFrom.ToString() + sbWhere.ToString();

            // Same range clause as in GetSearchResult, built on ou.code; an empty list adds 1=0.
            int len = rangs.Length;
            string strRange;
            if (len > 0)
            {
                strRange = " and (";
                for (int i = 0; i < len; i++)
                {
                    string a = rangs[i] != null ? rangs[i].Replace("'", "''") : null;
                    if (a != "" && a != string.Empty && a != null)
                    {
                        if (i == len - 1)
                        {
                            strRange = strRange + "(ou.code ='" + a + "' or ou.code like '" + a + ".%'))";
                        }
                        else
                        {
                            strRange = strRange + " (ou.code ='" + a + "' or ou.code like '" + a + ".%') or ";
                        }
                    }
                }
                if (!strRange.EndsWith("))")) strRange += " 1=0)";
                sSql = sSql + strRange;
            }
            else
            {
                sSql += "and 1=0";
            }
            sSql += " ORDER BY rp.AnnouceType ASC, rp.CreateDate DESC";
            DataTable dt;
            DbUtils.RunSelectCommand(sSql, Isolation.ReadUncommitted, out dt);
            return dt;
        }
        /// <summary>
        /// 高级查询
        /// </summary>
        /// <param name="conditionFields"></param>
        /// <param name="conditionString"></param>
        /// <param name="xmlNode"></param>
        /// <param name="rangs"></param>
        /// <param name="conditionParams"></param>
        /// <returns></returns>
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            // Same query as GetSearchResult, but the select columns come from several condition
            // fields and the extra filter comes from the prebuilt conditionString through the
            // other MakeConditionSql overload.
            string sSql = "";

            StringBuilder sbSelect = new StringBuilder();
            StringBuilder sbFrom = new StringBuilder();

            sbSelect.Append(@" 
							select 
							cast(op.ID as varchar(100))+'*'+cast(ra.ID as varchar(100)) AS ID, 
							ra.Name as activityName,
							convert(char(10),ra.StartDate,126) + ' ~ ' + convert(char(10),ra.EndDate,126) as activityDate,
							op.Name AS PositionName, 
							ou1.Name AS UnitName,
							rp.RepNumber
				
						 ");
            sbSelect = this.MakeSelectSql(sbSelect, xmlNode, conditionFields);
            sbSelect.Append("\n");

            sbFrom.Append(@"
				from REC_RecruitActivity ra
				join REC_RecruitPlan rop on rop.ID = ra.RecruitPlanID 
				join 
				(
				select ID,activityID,UnitID,PositionID,AnnouceStatus,(ReqNumber+ReqTempNumber)as RepNumber,AnnouceType,CreateDate from REC_RecruitPosition
				) rp on ra.ID=rp.activityID
				JOIN ORG_Position op ON rp.PositionID = op.ID
				JOIN ORG_Unit ou1 ON rp.UnitID = ou1.ID 
				JOIN ORG_Unit ou2 ON rop.UnitID = ou2.ID  
				");
            sbFrom.Append("\n");
            sbFrom.Append("\n");
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(" where rp.AnnouceStatus='2' and op.IsDelete = 0 and ou1.StatusID = 1 ");
            sbWhere = this.MakeConditionSql(sbWhere, conditionString, conditionParams);

            sSql = sbSelect.ToString() + sbFrom.ToString() + sbWhere.ToString();

            // Same range handling on the plan unit's code; here a failed query throws to the
            // caller.
            int len = rangs.Length;
            string strRange;
            if (len > 0)
            {
                strRange = " and (";
                for (int i = 0; i < len; i++)
                {
                    string a = rangs[i] != null ? rangs[i].Replace("'", "''") : null;
                    if (a != "" && a != string.Empty && a != null)
                    {
                        if (i == len - 1)
                        {
                            strRange = strRange + "(ou2.code ='" + a + "' or ou2.code like '" + a + ".%'))";
                        }
                        else
                        {
                            strRange = strRange + " (ou2.code ='" + a + "' or ou2.code like '" + a + ".%') or ";
                        }
                    }
                }
                if (!strRange.EndsWith("))")) strRange += " 1=0)";
                sSql = sSql + strRange;
            }
            else
            {
                sSql += "and 1=0";
            }
            sSql += " ORDER BY rp.AnnouceType ASC, rp.CreateDate DESC";
            DataTable dt;
            DbUtils.RunSelectCommand(sSql, Isolation.ReadUncommitted, out dt);
            return dt;
        }

        /// <summary>
        /// 返回职位的数据字典数据源
        /// </summary>
        /// <returns>XmlDocument对象</returns>
        public XmlDocument GetXmlDoc()
        {
            // Loads the position data dictionary by its key and label through F7XMLDoc and returns
            // what that loader gives.
            XmlDocument doc = null;

            F7XMLDoc f7Doc = new F7XMLDoc();
            doc = f7Doc.GetXmlDoc("F7PositionDictionaryXML", "F7职位数据字典XML");
            return doc;

        }

        /// <summary>
        /// 取招聘活动中的职位信息
        /// </summary>
        /// <param name="positionId"></param>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public static DataTable GetPosition(Guid positionId, Guid activityId)
        {
            // Returns the plain position ID, position name, unit name and unit full name for one
            // position within one activity. The Guids are formatted into the where clause, so a
            // pair with no match gives an empty table. This uses the default RunSelectCommand
            // overload, not the read-uncommitted isolation of the searches.
            string sSql = "";
            StringBuilder sb = new StringBuilder();
            sb.Append(" select op.ID,op.Name AS PositionName, ou.Name AS UnitName,ou.fullname as UnitFullName ");
            sb.Append(@"
				from REC_RecruitActivity ra
				join REC_RecruitPosition rp on ra.ID=rp.activityID
				JOIN ORG_Position op ON rp.PositionID = op.ID
				JOIN ORG_Unit ou ON rp.UnitID = ou.ID
				where op.ID='{0}' and ra.ID='{1}'
				");
            sSql = string.Format(sb.ToString(), positionId, activityId);
            DataTable dt;
            DbUtils.RunSelectCommand(sSql, out dt);
            return dt;
        }

        /// <summary>
        /// 按机构（含下级）取最末级职位
        /// </summary>
        /// <param name="unitid"></param>
        /// <param name="rangs"></param>
        /// <returns></returns>
        protected DataTable GetSubPosByOrg(Guid unitid, string[] rangs)
        {
            // Passes the unit and range paths straight to Position.GetSubPosByOrg.
            return Position.GetSubPosByOrg(unitid, rangs);
        }

        /// <summary>
        ///  按职位取职位及下级职位中最末级职位
        /// </summary>
        protected DataTable GetSubPosByPos(Guid positionid, string[] rangs)
        {

            // Passes the position and range paths straight to Position.GetSubPosByPos.
            return Position.GetSubPosByPos(positionid, rangs);
        }
        #endregion

    }

}
