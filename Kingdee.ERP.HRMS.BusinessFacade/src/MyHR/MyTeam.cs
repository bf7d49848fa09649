/*
 * Business-layer facade for the "my team" screens. Each method creates its own MyTeamDB, forwards
 * the caller's arguments to the DB method of the same name and returns the result, sometimes
 * reshaped. GetPhotoList, GetList and AutoAddDefMember also copy Heads, Widths and Aligns from
 * that DB object into the members inherited from MyHRBase. A caller must therefore read those
 * values after the call that filled them and before the next such call overwrites them. The add,
 * delete and update methods take one newline-separated string of tab-separated lists, call the DB
 * once per member and return a report with one line per member.
 */
using System;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Common;




namespace Kingdee.ERP.HRMS.BusinessFacade.MyHR
{
    /// <summary>
    /// MyTeam 的摘要说明。
    /// </summary>
    public class MyTeam : MyHRBase
    {
        public MyTeam()
        {
        }


        #region "照片浏览"

        /// <summary>
        /// 按照人员范围获得照片列表。
        /// </summary>
        /// <param name="IDs">人员范围(1,2,3,)</param>
        public DataTable GetPhotoList( string IDs)
        {
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            DataTable dt = db.GetPhotoList(IDs);    

            // Copied after the query so that the inherited Heads, Widths and Aligns describe the
            // columns of the table just returned; both GetList overloads do the same.
            Heads = db.Heads;
            Widths = db.Widths;
            Aligns = db.Aligns;
            db = null;

            return dt;
        }

        /// <summary>
        /// 按照多公司内码和部门的方式取得人员照片。
        /// </summary>
        /// <param name="IDs">人员内码范围。如为空，则按照RangCodes中设置的条件来取得数据；如果输入人员内码，则将设置的范围条件进行过滤。</param>
        /// <param name="rangCodes">权限范围条件。rangCodes[0]多公司内码的条件；rangCodes[1]为部门内码的条件</param>
        /// <returns></returns>
        public DataTable GetPhotoList(string IDs, string[] rangCodes)
        {
            DataAccess.MyHRDB.MyTeamDB db = new DataAccess.MyHRDB.MyTeamDB();
            // Same as the single-argument overload except that rangCodes, passed to the data
            // layer, limits the rows; the layout values are copied the same way.
            DataTable dt = db.GetPhotoList(IDs, rangCodes);

            Heads = db.Heads;
            Widths = db.Widths;
            Aligns = db.Aligns;
            return dt;
        }
        #endregion


        #region "我的团队列表，包括增删改操作"

        /// <summary>
        /// 获得团队列表。
        /// </summary>
        /// <param name="IDs">员工ID范围。</param>
        /// <returns></returns>
        public DataTable GetList( string IDs)
        {
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            DataTable dt = db.GetList(IDs);
             
            Heads = db.Heads;
            Widths = db.Widths;
            Aligns = db.Aligns;
            db = null;
            return dt;
         }

        /// <summary>
        /// 按照数组形式的权限范围来取得我的团队列表
        /// </summary>
        /// <param name="IDs">内码列表，如果存在内码则后台会自动过滤</param>
        /// <param name="rangCodes">权限范围数组</param>
        /// <returns></returns>
        public DataTable GetList(string IDs, string[] rangCodes)
        {
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            DataTable dt = db.GetList(IDs, rangCodes);

            Heads = db.Heads;
            Widths = db.Widths;
            Aligns = db.Aligns;
            return dt;
        }


        /// <summary>
        /// 按照部门组织范围和需要过滤的人员状态，返回满足条件的人数
        /// </summary>
        /// <param name="DarkCond">人员状态在职试用离职所要过滤的人员状态范围。如在职 21,41,31</param>
        /// <param name="PermissionRange">按照多公司和部门的方式返回权限范围属数组</param>
        /// <param name="empStatus">传入条件，实际查询的范围除了满足传入的范围的limit之外还要满足人员状态的条件</param>
        /// <returns></returns>
        public string GetEmpCountByDark(string DarkCond, string[] PermissionRange,string empStatus)
        {
            // The count is passed through a StringBuilder, so a null result from the data layer
            // comes back as an empty string, because appending null adds nothing.
            StringBuilder sb = new StringBuilder();
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            sb.Append(db.GetEmpCountByDark(DarkCond, PermissionRange,empStatus));
            db = null;
            return sb.ToString();
        }

        /// <summary>
        /// 按照部门组织范围和需要过滤的人员状态，返回满足条件的人数
        /// </summary>
        /// <param name="DarkCond"></param>
        /// <param name="PermissionRange"></param>
        /// <returns></returns>
        public string GetOrgUnitCountByDark(string DarkCond, string[] PermissionRange)
        {
            // Same conversion as GetEmpCountByDark: a null count from the data layer becomes an
            // empty string.
            StringBuilder sb = new StringBuilder();
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            sb.Append(db.GetOrgUnitCountByDark(DarkCond, PermissionRange));
            db = null;
            return sb.ToString();
        }

        /// <summary>
        /// 根据部门ID得到部门所属的组织除外类别
        /// </summary>
        /// <param name="unitID"></param>
        /// <returns></returns>
        public string GetOrgUnitCategoryID(string unitID)
        {
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            string categoryID = db.GetOrgUnitCategoryID(unitID);

            return categoryID;
        }

        /// <summary>
        /// 按照人员自然直线来查找部属信息
        /// </summary>
        /// <param name="argStr">"唯一标识类别,0 人员内码/1 行政上级内码,员工内码,行政上级内码"</param>
        /// <returns></returns>
        public DataTable GetMyJuniorPrimary(string argStr)
        {
            // These single-record lookups return the DB table as it is and leave Heads, Widths and
            // Aligns unchanged, so any layout values from an earlier list call stay in place.
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            DataTable dt = db.GetMyJuniorPrimary(argStr);

            return dt;
        }

        /// <summary>
        /// 按照人员兼职来查找部属信息
        /// </summary>
        /// <param name="argStr">"唯一标识类别,0 人员内码/1 部门内码/2 职位内码/3 兼职上级内码,员工内码,部门内码,职位内码,兼职上级内码"</param>
        /// <returns></returns>
        public DataTable GetMyJuniorPartTimePos(string argStr)
        {
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            DataTable dt = db.GetMyJuniorPartTimePos(argStr);

            return dt;
        }

        /// <summary>
        /// 查看人员直线信息
        /// </summary>
        /// <param name="argStr">"唯一标识类别,0 人员内码/1 行政上级内码,员工内码,行政上级内码"</param>
        /// <returns></returns>
        public DataTable GetMyInfoPrimary(string argStr)
        {
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            DataTable dt = db.GetMyInfoPrimary(argStr);
            return dt;
        }

        /// <summary>
        /// 查看人员兼职信息
        /// </summary>
        /// <param name="argStr">"唯一标识类别,0 人员内码/1 部门内码/2 职位内码/3 兼职上级内码,员工内码,部门内码,职位内码,兼职上级内码"</param>
        /// <returns></returns>
        public DataTable GetMyInfoPartTimePos(string argStr)
        {
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            DataTable dt = db.GetMyInfoPartTimePos(argStr);
            return dt;
        }

        /// <summary>
        /// Part-time position lookup with rangCodes passed to the data layer alongside argStr; like
        /// GetMyInfoPartTimePos, it returns the DB table unchanged and touches no layout values.
        /// </summary>
        public DataTable GetMyInfoPartTimePosInRange(string argStr, string[] rangCodes)
        {
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            DataTable dt = db.GetMyInfoPartTimePosInRange(argStr,rangCodes);
            return dt;
        }

        /// <summary>
        /// 查看当前年计划
        /// </summary>
        /// <param name="argStr">从左到右依次是 员工内码</param>
        /// <returns></returns>
        public DataTable GetMyCurPlan(string argStr)
        {
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            DataTable dt = db.GetMyCurPlan(argStr);

            return dt;
        }

        /// <summary>
        /// 查看我的离职人员情况
        /// </summary>
        /// <param name="argStr"></param>
        /// <returns></returns>
        public string GetMyLeavers(string argStr)
        {
            DataAccess.MyHRDB.MyTeamDB db = new DataAccess.MyHRDB.MyTeamDB();
            string val = db.GetMyLeavers(argStr);
            return val;
        }
        /// <summary>
        /// 判断当前用户的团队成员表中是否存在数据，如果不存在的话返回空，否则返回此人员的内码
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public string ExistTeamMember(Guid userID)
        {
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            string val = db.ExistTeamMember(userID);
            return val;
        }

        /// <summary>
        /// 向数据库中添加默认的团队成员
        /// </summary>
        /// <param name="argStr">"唯一标识类别,0 人员内码/1 行政上级内码/2 兼职上级注者汇报上级，员工内码汇报给谁"</param>
        /// <returns></returns>
        public string AddDefMember(string argStr)
        {
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            string val = db.AddDefMember(argStr);

            return val;
        }
        /// <summary>
        /// 对所有的员工都添加指定的上级
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="em_id"></param>
        /// <returns></returns>
        public DataTable AutoAddDefMember(string userID,string em_id)
        {
            // Returns every primary row first, then each non-primary EM_ID at most once, leaving
            // out any EM_ID that already has a primary row.
            DataAccess.MyHRDB.MyTeamDB db = new DataAccess.MyHRDB.MyTeamDB();
            DataTable dt = db.AutoAddDefMember(userID, em_id);

            // Clone copies only the schema, so retDt starts empty with the same columns as dt.
            DataTable retDt= dt.Clone();
            DataRow[] primaryRows= dt.Select("isPrimary=1");
            foreach(DataRow dr  in primaryRows)
            {
                // Rows.Add fills columns by position, so this value order has to match the column
                // order of dt and therefore of retDt.
                retDt.Rows.Add(new object[]{dr["EM_ID"],dr["PositionID"],dr["UnitID"],dr["EmpName"],dr["PosName"],dr["UnitName"],
                dr["Status"],dr["isShowPic"],dr["Sequence"],dr["isPrimary"]});
            }
            // Sorting by EM_ID groups all rows of one person together, so the loop below can
            // detect repeats by comparing with the previous row only.
            DataRow[] rows = dt.Select("isPrimary=0", "EM_ID");
            //要保证兼职行政上级出现一次。       
            for (int i = 0; i < rows.Length; i++)
            {
                // Linear search of the primary rows; a person who already has a primary row gets
                // no extra part-time row.
                bool inPrimaryRows = false;
                foreach (DataRow pdr in primaryRows)
                {
                    if (rows[i]["EM_ID"].ToString() == pdr["EM_ID"].ToString())
                    {
                        inPrimaryRows = true;
                        break;
                    }
                }
                // Example: primary EM_IDs {A}; sorted part-time EM_IDs A, B, B, C. i=0 is A,
                // already primary, so it is skipped; i=1 is B, which differs from A, so it is
                // added; i=2 is B again, equal to the previous row, so it is skipped; i=3 is C, so
                // it is added. Result: A (primary), B, C.
                if (i == 0 )
                {
                    if (!inPrimaryRows)
                        retDt.Rows.Add(new object[] { rows[i]["EM_ID"], rows[i]["PositionID"], rows[i]["UnitID"], rows[i]["EmpName"], rows[i]["PosName"], rows[i]["UnitName"],
                rows[i]["Status"],rows[i]["isShowPic"],rows[i]["Sequence"],rows[i]["isPrimary"]});
                }
                else if (!inPrimaryRows && rows[i]["EM_ID"].ToString() != rows[i-1]["EM_ID"].ToString())
                {
                    retDt.Rows.Add(new object[] { rows[i]["EM_ID"], rows[i]["PositionID"], rows[i]["UnitID"], rows[i]["EmpName"], rows[i]["PosName"], rows[i]["UnitName"],
                rows[i]["Status"],rows[i]["isShowPic"],rows[i]["Sequence"],rows[i]["isPrimary"]});

                }
            }

            // The layout values still come from the DB object, even though the returned table is a
            // filtered copy with the same schema.
            Heads = db.Heads;
            Widths = db.Widths;
            Aligns = db.Aligns;

            return retDt;
        }

        /// <summary>
        /// 获得部门相关的信息。
        /// </summary>
        /// <param name="argStr"></param>
        /// <returns></returns>
        public string GetUnitInfo(string argStr)
        {
            // Builds "Code=...\nName=...\n" from the first returned row only. An empty table gives
            // both keys with blank values, and a null table gives an empty string.
            StringBuilder sb = new StringBuilder();
            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            DataTable dt = db.GetUnitInfo(argStr);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    sb.Append("Code=" + dt.Rows[0]["Code"].ToString() + "\n");
                    sb.Append("Name=" + dt.Rows[0]["Name"].ToString() + "\n");
                }
                else
                {
                    sb.Append("Code=\n");
                    sb.Append("Name=\n");
                }
            }
            db = null;
            return sb.ToString();
        }

        /// <summary>
        /// 向团队成员里添加成员
        /// </summary>
        /// <param name="argStr">"人员内码列表,人员姓名列表,上级类型,表头,上级类型内码"</param>
        /// <returns></returns>
        public string AddMyTeamMember(string argStr)
        {
            string val = "";
            StringBuilder sb = new StringBuilder();
            // argStr lines: the first holds tab-separated IDs, the second tab-separated names, and
            // the third and fourth hold single values. Fewer than four lines makes the indexing
            // below throw.
            string[] strArg = argStr.Split("\n".ToCharArray());
            string[] ids = strArg[0].Split("\t".ToCharArray());
            string[] em_names = strArg[1].Split("\t".ToCharArray());
            string gb = strArg[2];
            string pid = strArg[3];

            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            // The loop stops one element short because each list ends with a tab, which leaves an
            // empty last element. For example, "a\tb\t" splits into a, b, "" and only a and b are
            // processed. The names list needs at least as many entries as the IDs processed.
            for (int i = 0; i < ids.Length - 1; i++)
            {
                // The data call receives pid before gb, the reverse of their order in argStr.
                val = db.AddMyTeamMember(ids[i], pid, gb);
                sb.Append("[");
                sb.Append(em_names[i]);
                sb.Append("]");
                // A non-blank return from the data layer is written as that member's message; a
                // blank return means success, and the localized success text is written instead.
                if (val.Trim().Length != 0)
                {
                    sb.Append(val);
                }
                else
                {
                    sb.Append(HRResource.GetResource("成功！", "009004027211"));
                }

                // Each member gets one report line such as "[name]message".
                sb.Append(Environment.NewLine.ToString());

            }
            db = null;
            return sb.ToString();
        }


        /// <summary>
        /// 从团队成员里删除成员信息
        /// </summary>
        /// <param name="argStr">"内码列表,姓名列表,级别文本,HierarchyType,HierarchyTextID"</param>
        /// <returns></returns>
        public string DelMyTeamMember(string argStr)
        {
            string val = "";
            StringBuilder sb = new StringBuilder();
            string[] strArg = argStr.Split("\n".ToCharArray());
            string[] ids = strArg[0].Split("\t".ToCharArray());
            string[] em_names = strArg[1].Split("\t".ToCharArray());
            string gb = strArg[2];
            string pid = strArg[3];

            DataAccess.MyHRDB.MyTeamDB db = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            // Same argument layout, trailing-tab rule and per-member report as AddMyTeamMember,
            // but it calls the delete operation and writes the delete success text.
            for (int i = 0; i < ids.Length - 1; i++)
            {
                val = db.DelMyTeamMember(ids[i], pid, gb);
                sb.Append("[");
                sb.Append(em_names[i]);
                sb.Append("]");
                if (val.Trim().Length != 0)
                {
                    sb.Append(val);
                }
                else
                {
                    sb.Append(HRResource.GetResource("删除成功！", "009004027210"));
                }

                sb.Append(Environment.NewLine.ToString());

            }
            db = null;
            return sb.ToString();
        }

        /// <summary>
        /// 更新我的团队。
        /// </summary>
        /// <param name="argStr">"员工ID,姓名,级别文本,HierarchyType,HierarchyTextID,isShowPic(true or false),sequence"</param>
        /// <returns></returns>
        public string UpdateMyTeam(string argStr)
        {
            string val = "";
            StringBuilder sb = new StringBuilder();
            // Same layout as AddMyTeamMember, plus a fifth line of isShowPic flags and a sixth
            // line of sequence values, both tab-separated; argStr therefore needs at least six
            // lines.
            string[] strArg = argStr.Split("\n".ToCharArray());
            string[] ids = strArg[0].Split("\t".ToCharArray());
            string[] em_names = strArg[1].Split("\t".ToCharArray());
            string gb = strArg[2];
            string pid = strArg[3];
            string[] isShowPic = strArg[4].Split("\t".ToCharArray());
            string[] sequence = strArg[5].Split("\t".ToCharArray());

            DataAccess.MyHRDB.MyTeamDB db = new DataAccess.MyHRDB.MyTeamDB();
            // Each member's flag and sequence are taken at the same index as its ID, so all three
            // lists must stay aligned and equally long.
            for (int i = 0; i < ids.Length - 1; i++)
            {
                val = db.UpdateMyTeam(ids[i], pid, gb,isShowPic[i],sequence[i]);
                sb.Append("[");
                sb.Append(em_names[i]);
                sb.Append("]");
                if (val.Trim().Length != 0)
                {
                    sb.Append(val);
                }
                else
                {
                    sb.Append(HRResource.GetResource("成功！", "009004027211"));
                }

                sb.Append(Environment.NewLine.ToString());

            }
            db = null;

            return sb.ToString();
        }

        #endregion

    }

}
