/*
 * Reads recruitment reference code tables from the database and turns stored codes, ids and
 * approval states into display text. The list methods run a fixed select and return the whole
 * DataTable, most of them sorted by an index_ column. The first group opens a new DbInfo for each
 * call, and the rest go through static DbUtils helpers. The lookup methods bind one parameter to a
 * ? placeholder and return one column from the first matching row, or string.Empty when no row
 * matches. GetApproveStatus makes no query and picks its label from the current HRResource
 * culture; no member keeps state, so calls need no particular order.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    /// <summary>
    /// 基本资料
    /// </summary>
    public class CodeClass
    {
        /// <summary>
        /// Every member is static and the class declares no fields, so an instance made here
        /// carries nothing and callers can use the static methods directly.
        /// </summary>
        public CodeClass()
        {
        }

        #region 获取基本数据成员

        /// <summary>
        /// 籍贯
        /// </summary>
        public static DataTable GetHomePlaceList()
        {
            // The query text is fixed, so no caller input reaches the SQL. Every column is
            // returned, and the index_ column sets the order in which entries come back for
            // display.
            string commstr = "select * from REC_Code_HomePlace order by index_";
            // A new DbInfo is made for each call and not kept, so successive calls share no object
            // held by this class.
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            // The table reaches the caller only through this out argument, and whatever
            // RunSelectCommand leaves in dt is returned unchanged, including a table with no rows.
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 工期周期
        /// </summary>
        public static DataTable GetWorkPeriodList()
        {
            string commstr = "select * from REC_Code_WorkPeriod order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 年薪
        /// </summary>
        public static DataTable GetYearSalaryList()
        {
            string commstr = "select * from REC_Code_YearSalary order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 身体状况
        /// </summary>
        public static DataTable GetHealthList()
        {
            string commstr = "select * from REC_Code_HealthStatus order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 婚姻状况
        /// </summary>
        public static DataTable GetMarrayList()
        {
            string commstr = "select * from REC_Code_MarriedStatus order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 饮食习惯
        /// </summary>
        public static DataTable GetFoodTypeList()
        {
            // Unlike the lists around it, this one sorts by FCode rather than index_, so its
            // display order follows the code values.
            string commstr = "select * from REC_Code_FoodTypeStatus order by FCode";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 户口
        /// </summary>
        public static DataTable GetHukouList()
        {
            string commstr = "select * from REC_Code_Census order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 国籍
        /// </summary>
        public static DataTable GetNationalityList()
        {
            string commstr = "select * from REC_Code_Nationality order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 性别
        /// </summary>
        public static DataTable GetSexList()
        {
            string commstr = "select * from REC_Code_Sex order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 面试阶段
        /// </summary>
        public static DataTable GetPhaseList()
        {
            string commstr = "select * from REC_TRM_PhaseType order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 性质
        /// </summary>
        public static DataTable GetWorkKindList()
        {
            string commstr = "select * from REC_Code_WorkKind order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 月薪
        /// </summary>
        public static DataTable GetMonthSalaryList()
        {
            string commstr = "select * from REC_Code_MonthSalary order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 行业
        /// </summary>
        public static DataTable GetTradeList()
        {
            // GetTradeNameByCode reads this same REC_Code_Trade table, so a code taken from a row
            // of this list resolves there to its description.
            string commstr = "select * from REC_Code_Trade order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 职能
        /// </summary>
        public static DataTable GetFunctionList()
        {
            string commstr = "select * from REC_Code_Function order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 期望工作城市
        /// </summary>
        public static DataTable GetPlaceList()
        {
            string commstr = "select * from REC_Code_WillWorkPlace order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 企业性质
        /// </summary>
        public static DataTable GetCompanyKindList()
        {
            string commstr = "select * from REC_Code_CompanyKind order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 政治面貌
        /// </summary>
        public static DataTable GetPoliticList()
        {
            string commstr = "select * from REC_Code_PoliticsStatus order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 家庭出身
        /// </summary>
        public static DataTable GetFamilyOriginList()
        {
            string commstr = "select * from REC_Code_FamilyOrigin order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }

        /// <summary>
        /// 个人成份
        /// </summary>
        public static DataTable GetPersonalIngredientList()
        {
            string commstr = "select * from REC_Code_PersonalIngredient order by index_";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(commstr, out dt);

            return dt;
        }
        #endregion

        #region 词条码表转换

        /// <summary>
        /// 读取专长名称
        /// </summary>
        /// <param name="specialitycode"></param>
        /// <returns></returns>
        public static string GetSpecialityNameByCode(string specialitycode)
        {
            // The single parameter passed below fills the ? placeholder by position, because the
            // SQL text never names @code. The parameter is declared as nvarchar with length 10.
            string strSQL = "select description from REC_Code_Speciality where code=?";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt,
                        DbUtils.MakeNVarCharInParam("@code", specialitycode, 10));

            // Only the first row is read, so any later rows with the same code are ignored. An
            // empty string comes back both when nothing matches and when the stored description is
            // DBNull, because DBNull.ToString() gives an empty string, so callers cannot tell the
            // two apart.
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["description"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取能力名称
        /// </summary>
        /// <param name="skillcode"></param>
        /// <returns></returns>
        public static string GetSkillNameByCode(string skillcode)
        {
            string strSQL = "select description from REC_Code_Skill where code=?";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt,
                        DbUtils.MakeNVarCharInParam("@code", skillcode, 10));

            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["description"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取能力等级
        /// </summary>
        /// <param name="gradecode"></param>
        /// <returns></returns>
        public static string GetSkillGradeNameByCode(string gradecode)
        {
            string strSQL = "select description from REC_Code_SkillGrade where code=?";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt,
                        DbUtils.MakeNVarCharInParam("@code", gradecode, 10));

            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["description"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取行业名称
        /// </summary>
        /// <param name="tradecode"></param>
        /// <returns></returns>
        public static string GetTradeNameByCode(string tradecode)
        {
            // A code taken from a GetTradeList row resolves here to that row's description, or to
            // string.Empty if the code is absent.
            string strSQL = "select description from REC_Code_Trade where code=?";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt,
                        DbUtils.MakeNVarCharInParam("@code", tradecode, 10));

            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["description"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取职位名称
        /// </summary>
        /// <param name="positioncode"></param>
        /// <returns></returns>
        public static string GetPositionNameByCode(string positioncode)
        {
            string strSQL = "select description from REC_Code_Position where code=?";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt,
                        DbUtils.MakeNVarCharInParam("@code", positioncode, 10));

            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["description"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取语言种类名称
        /// </summary>
        /// <param name="languagecode"></param>
        /// <returns></returns>
        public static string GetLanguageNameByCode(string languagecode)
        {
            // This converter reads from an REC_App_ table instead of an REC_Code_ one, but its
            // lookup and not-found handling are the same.
            string strSQL = "select description from REC_App_Language where code=?";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt,
                        DbUtils.MakeNVarCharInParam("@code", languagecode, 10));

            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["description"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取语言能力
        /// </summary>
        /// <param name="languageabilitycode"></param>
        /// <returns></returns>
        public static string GetLanguageAbilityNameByCode(string languageabilitycode)
        {
            string strSQL = "select description from REC_App_LanguageAbility where code=?";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt,
                        DbUtils.MakeNVarCharInParam("@code", languageabilitycode, 10));

            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["description"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion 词条码表转换
        #region 基本资料的自动匹配

        /// <summary>
        /// 获取民族列表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetNationList()
        {
            // There is no order by clause, so the row order is whatever the database returns, and
            // SQL does not guarantee it stays the same between calls.
            string strSQL = "select * from HM_EM_Nation_Code";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt);

            return dt;
        }

        /// <summary>
        /// Resolves a nation id to its nationname. The id is bound as a fixed-length char of 3
        /// rather than nvarchar, and an unknown id returns string.Empty.
        /// </summary>
        public static string GetNationName(string nationid)
        {
            // Reads only nationname, which GetNationList returns together with every other column
            // of the row.
            string strSQL = "select nationname from HM_EM_Nation_Code where id=?";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt,
                        DbUtils.MakeCharInParam("@id", nationid, 3));

            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["nationname"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 专长名称
        /// </summary>
        /// <param name="jobtitleid"></param>
        /// <returns></returns>
        public static string GetJobTitleName(string jobtitleid)
        {
            // Reads the name column from HM_EM_Speciality by a Guid id, which is a different table
            // and column from the description that GetSpecialityNameByCode reads from
            // REC_Code_Speciality.
            string strSQL = "select name from HM_EM_Speciality where id=?";
            DataTable dt;
            // new Guid(jobtitleid) runs before the query. A null argument throws
            // ArgumentNullException and text that is not in Guid format throws FormatException, so
            // bad input here raises an exception instead of returning string.Empty.
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt,
                        DbUtils.MakeGuidInParam("@id", new Guid(jobtitleid)));

            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["name"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取面试评语列表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAppraiseGradeList()
        {
            // Returns every column of each appraisal comment, ordered by index_, through DbUtils
            // rather than the DbInfo instance that the first region uses.
            string strSQL = "select * from rec_code_appraisegrade order by index_";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt);

            return dt;

        }

        /// <summary>
        /// 招聘渠道名称
        /// </summary>
        /// <param name="channelid"></param>
        /// <returns></returns>
        public static string GetChannelName(string channelid)
        {
            // A null channelid is replaced by string.Empty before binding, so the query still
            // runs. Unless some channel has an empty id, no row matches and the method returns
            // string.Empty.
            string strSQL = "select name from REC_RecruitChannel where id=?";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt,
                        DbUtils.MakeNVarCharInParam("@id", channelid ?? string.Empty, 50));

            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["name"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// 血型
        /// </summary>
        /// <returns></returns>
        public static DataTable GetBloodTypeList()
        {
            // Only id and name are selected, so anything bound to this table sees just those two
            // columns, unlike the select * lists above.
            string strSQL = "select id,name from HM_EM_BloodType order by index_";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt);

            return dt;
        }

        /// <summary>
        ///与所申请职位的相似性
        /// </summary>
        /// <returns></returns>
        public static DataTable GetPositionSimilarityList()
        {
            // Supplies the id and name pairs whose names GetPositionSimilarityIdByName searches to
            // map a chosen name back to its id.
            string strSQL = "select id,name from rec_code_positionsimilarity order by index_";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt);

            return dt;
        }

        /// <summary>
        /// 与所申请行业的相似性
        /// </summary>
        /// <returns></returns>
        public static DataTable GetTradeSimilarityList()
        {
            // Supplies the id and name pairs that GetTradeSimilarityIdByNamet searches by name.
            string strSQL = "select id,name from rec_code_tradesimilarity order by index_";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt);

            return dt;
        }

        /// <summary>
        /// 获取行业相似性Id
        /// </summary>
        /// <returns></returns>
        public static DataTable GetTradeSimilarityIdByNamet(string tradeSimilarityName)
        {
            // Returns the raw table of id rows rather than one value: a missing name gives zero
            // rows and a name stored twice gives two, so the caller must check Rows.Count before
            // reading. A null name is searched as an empty string, and the parameter is declared
            // as nvarchar with length 100.
            string strSQL = "select id from rec_code_tradesimilarity where name=?";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt,
                        DbUtils.MakeNVarCharInParam("@name", tradeSimilarityName ?? string.Empty, 100));

            return dt;
        }
        /// <summary>
        /// 获取职位相似性Id
        /// </summary>
        /// <param name="positionSimilarityName"></param>
        /// <returns></returns>
        public static DataTable GetPositionSimilarityIdByName(string positionSimilarityName)
        {
            // Works the same way as GetTradeSimilarityIdByNamet, but against
            // rec_code_positionsimilarity, the table that GetPositionSimilarityList reads.
            string strSQL = "select id from rec_code_positionsimilarity where name=?";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt,
                        DbUtils.MakeNVarCharInParam("@name", positionSimilarityName ?? string.Empty, 100));

            return dt;
        }
        #endregion

        #region 备注相关
        /// <summary>
        /// Returns the id and name of every remark entry, ordered by index_, with no filtering.
        /// </summary>
        public static DataTable GetRemarkList()
        {
            string strSQL = "select id,name from rec_code_remark order by index_";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt);

            return dt;
        }
        #endregion

        /// <summary>
        /// Reads the channel type from the same REC_RecruitChannel row that GetChannelName uses. A
        /// null channelid is searched as an empty string, and an unmatched id gives string.Empty.
        /// </summary>
        public static string GetChannelType(string channelid)
        {
            string strSQL = "select ChannelTypeID from REC_RecruitChannel where id=?";
            DataTable dt;
            DbUtils.RunSelectCommand(
                        strSQL,
                        out dt,
                        DbUtils.MakeNVarCharInParam("@id", channelid ?? string.Empty, 50));

            if (dt.Rows.Count > 0)
            {
                // The column is selected as ChannelTypeID but read as channeltypeid. DataRow name
                // lookup falls back to a case-insensitive match, so this still finds it, and
                // DBNull comes back as an empty string.
                return dt.Rows[0]["channeltypeid"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps an approval state to a label in the current UI language. sta goes through ToString,
        /// so an int 2 and the string "2" give the same result, and a null sta throws
        /// NullReferenceException before any branch runs.
        /// </summary>
        public static string GetApproveStatus(Object sta)
        {
            string state = sta.ToString();
            string strStatus = "";


            // The culture name is compared exactly. Only "en" and "zh-CHS" have their own
            // branches, so a name such as "en-US", or any other culture, falls to the default
            // branch.
            switch (HRResource.GetCultureInfo().Name)
            {
                case "en":
                    // Only "0", "1" and "2" have their own labels. Any other value, for example
                    // "3", "-1" or an empty string, is reported as not passed.
                    switch (state)
                    {
                        case "0":
                            strStatus = "Not Submitted";
                            break;
                        case "1":
                            strStatus = "Under Approving";
                            break;
                        case "2":
                            strStatus = "Pass";
                            break;
                        default:
                            strStatus = "Notpassed";
                            break;
                    }
                    break;
                case "zh-CHS":
                    switch (state)
                    {
                        case "0":
                            strStatus = "未提交";
                            break;
                        case "1":
                            strStatus = "审批中";
                            break;
                        case "2":
                            strStatus = "已通过";
                            break;
                        default:
                            strStatus = "未通过";
                            break;
                    }
                    break;
                // The default branch gives the same four labels as zh-CHS but in traditional
                // characters, so state "1" yields 審批中 here instead of 审批中.
                default:
                    switch (state)
                    {
                        case "0":
                            strStatus = "未提交";
                            break;
                        case "1":
                            strStatus = "審批中";
                            break;
                        case "2":
                            strStatus = "已通過";
                            break;
                        default:
                            strStatus = "未通過";
                            break;
                    }
                    break;
            }
            // One of the inner switches always sets strStatus, because each has a default case and
            // so does the outer switch, so the initial empty string never reaches the caller.
            return strStatus;
        }

    }
}
