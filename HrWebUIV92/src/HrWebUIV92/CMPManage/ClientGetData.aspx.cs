/*
 * Answers client-side callback requests for the competency management pages. Page_Load picks a
 * handler from the "source" query value. Each handler builds one string, and the page writes only
 * that string to the response and ends it. Most handlers read their input from the inner text of
 * an XML document posted in the request body, split it on commas or tildes, and look records up
 * through the business facade classes. They return delimited text or XML for the browser script to
 * split. Save_CmpRule is the only handler that writes to the database, and a source value that no
 * case matches gets an empty response.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.Data;

namespace HrWebUIV92.CMPManage
{
	/// <summary>
	///		ClientGetData 的摘要说明。
	/// </summary>
	public class ClientGetData : KDBasePage
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(ClientGetData));

			// content stays empty when the source matches no case or hits the "nbyp" case, so the
			// response body is empty.
			string content = "";

			string type = Request["source"];

			switch(type)
			{
				case "nbyp":
					string solutionId = Request["solutionId"];
					break;
				case "getPosition":
					content = Init_Position();
					break;
                case "getCmpStandardXml":
                    content = Init_CmpStandard();
                    break;
                case "getCmpRuleXml":
                    content = Init_CmpRule();
                    break;
                case "setCmpRuleXml":
                    content = Save_CmpRule();
                    break;
				case "select_job":
					content = doSelectJob();
					break;
				case "selCompetency":
                    content = doSelCompetency();
                    break;
				case "quoteMatchScheme":
					content = doGetRulesByScheme(Request["matchSchemeid"]);
					break;
				case "changeProjectXml":
					// The "type" query key is separate from "source": "0" selects the Project node
					// of the report definition and any other value selects ProjectOther.
					content = GetProjectXml(Request["type"], Request["schemeId"]);
					break;
				case "getcompetency":
					content = GetCompetency(Request["competencyids"]);
					break;
			}
			// Clear drops anything already buffered so the caller receives only content, and End
			// stops the rest of the page from adding output.
			Response.Clear();
			Response.Write(content);
			Response.End();
		}

		#region 取得能力标准信息
		/// <summary>
		/// Builds a &lt;root&gt; element with one &lt;row&gt; per table row and seven named
		/// &lt;col&gt; elements. The text columns pass through SecurityElement.Escape so characters
		/// such as &lt; or &amp; in names and descriptions keep the XML well formed, and the ID
		/// columns are written as they are.
		/// </summary>
		private string GetCompetency(string competencyIds)
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			DataTable dt=new DataTable();
			dt=Competency.GetList(competencyIds);
			sb.Append("<root>");
			for(int i=0;i<dt.Rows.Count;i++)
			{
				sb.Append("<row>");
				sb.Append("<col name='CompetencyStandardID'>" + dt.Rows[i]["CompetencyStandardID"].ToString() + "</col>");
				sb.Append("<col name='FullName'>" + System.Security.SecurityElement.Escape(dt.Rows[i]["FullName"].ToString()) + "</col>");
				sb.Append("<col name='Content'>" + System.Security.SecurityElement.Escape(dt.Rows[i]["Content"].ToString()) + "</col>");
				sb.Append("<col name='LevelName'>" + System.Security.SecurityElement.Escape(dt.Rows[i]["LevelName"].ToString()) + "</col>");
				sb.Append("<col name='LevelDescription'>" + System.Security.SecurityElement.Escape(dt.Rows[i]["LevelDescription"].ToString()) + "</col>");
				sb.Append("<col name='LevelComment'>" + System.Security.SecurityElement.Escape(dt.Rows[i]["LevelComment"].ToString()) + "</col>");
				sb.Append("<col name='CompetencyID'>" + dt.Rows[i]["CompetencyID"].ToString() + "</col>");
				sb.Append("</row>");
			}
			sb.Append("</root>");
			return sb.ToString();
		}
		#endregion

        #region 改变禁/隐报表高拉取数xml
        /// <summary>
        /// Loads the report definition file named by the xmlpath query value, mapped to a server
        /// path, and finds the Report element for the current culture. It wraps the chosen node's
        /// inner XML in a KDFilterProjects element bound to the htc behavior, and appends the saved
        /// filter scheme's projects when schemeId is not empty.
        /// </summary>
        private string GetProjectXml(string type, string schemeId)
        {
			XmlDocument doc = null;
			if(Request["xmlpath"] != null && Request["xmlpath"] != "")
			{
				string path = Server.MapPath(Request["xmlpath"]);
				doc = new XmlDocument();
				// With no resolver, external DTDs and entities are not fetched while the file is
				// loaded.
				doc.XmlResolver = null;
				doc.Load(path);
			}
				// The descendant axis matches Report at any depth, and only the first element
				// whose currentInfo equals the culture name, for example "zh-CN", is used.
				XmlNode newReport = doc.SelectSingleNode("descendant::Report[@currentInfo='" + HRResource.GetCultureInfo().Name + "']");
				
				string xml = "";
				XmlNode projectnode;
				if(type == "0")
					projectnode = newReport.SelectSingleNode("Project");
				else
					projectnode = newReport.SelectSingleNode("ProjectOther");
			
				xml = @"<?IMPORT NAMESPACE=""KDCTL"" IMPLEMENTATION=""../BehaviorLibrary/KDFilterProjects.htc"">
								<KDCTL:KDFilterProjects id=""KDFilterProjects"" cultureName='" + CultureName + "'>";
				xml += projectnode.InnerXml;
				if(schemeId != "")
				{
					// schemeId must be a GUID string here, because new Guid throws FormatException
					// on any other non-empty text.
					FilterSchema fs = new FilterSchema(new Guid(schemeId));
					xml += fs.ProjectsXML;
				}

				xml += @"</KDCTL:KDFilterProjects>";
				return xml;
        }
        #endregion

		#region 获取职位信息
		/// <summary>
		/// Reads comma-separated position GUIDs and returns "orgFullName,id,name,owners|" for each
		/// one, with owner names joined by ";". For example, two positions give
		/// "OrgA,g1,Clerk,X;Y|OrgB,g2,Head,|".
		/// </summary>
		private string Init_Position()
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(Request.InputStream);						 //响应回调中的xml数据
			string postids = doc.DocumentElement.InnerText;

			// Blank input returns before any GUID is parsed.
			if(postids.Trim() ==""){return "";}
			
            // Every piece must parse as a GUID; there is no skip for empty pieces as in the other
            // handlers.
            string[] id_positions = postids.Split(new char[] { ',' }); //取得职位id
			string js = "";
			for (int i = 0; i < id_positions.Length; i++)
			{
				//根据职位ID取得职位信息
                Position position = Position.GetPosition(new Guid(id_positions[i]));
				//取得该职位的责任人
				EmployeeCollection ecEmps =position.Owners;
				string empName = string.Empty;
				for (int k = 0; k < ecEmps.Count ; k++)
				{
					// The separator goes only between names, so a position with one owner has no
					// ";" and one with none ends in an empty field.
					if (empName != string.Empty){empName += ";";}
					empName += ecEmps[k].Name;
				}
                js += position.OrgUnitFullName + "," + position.ID + "," + position.Name + "," + empName + "|";
			}
			return js;
        }
        #endregion

        #region 初始化能力标准
        /// <summary>
        /// Takes one competency GUID and returns that competency's level names joined by "|,", then
        /// "$,", then the level IDs in the same order. For example, levels Basic and Expert give
        /// "Basic|,Expert$,id1|,id2", and an empty list gives "$,".
        /// </summary>
        private string Init_CmpStandard()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Request.InputStream);						 //响应回调中的xml数据
            string comID = doc.DocumentElement.InnerText;

            if (comID.Trim() == "") { return ""; }

            System.Collections.ArrayList list = CompetencyStandard.List(new Guid(comID));

            string strname = "";
            string strid = "";
            foreach (CompetencyStandard std in list)
            {
                if (strname != "")
                    strname += "|,";
                strname += std.LevelName;
                if (strid != "")
                    strid += "|,";
                strid += std.LevelID;
            }

            return strname + "$," + strid;
        }
        #endregion

        #region 初始化匹配规则
        /// <summary>
        /// Returns every HR_CMP_Match row, ordered by Index_, in the same "names$,ids" shape as
        /// Init_CmpStandard so the client can split both replies the same way.
        /// </summary>
        protected string Init_CmpRule()
        {
            string sql = "select * from HR_CMP_Match order by Index_";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);

            string strname = "";
            string strid = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (strname != "")
                    strname += "|,";
                strname += dt.Rows[i]["Name"].ToString();
                if (strid != "")
                    strid += "|,";
                strid += dt.Rows[i]["ID"].ToString();
            }

            return strname + "$," + strid;
        }
        #endregion

        #region 保存能力规则
        /// <summary>
        /// The posted text holds six tilde-separated sections: row ID, competency ID, competency
        /// level ID, real level ID, match rule ID and operation flag. Each section is a comma list,
        /// and lists are matched by position. The method answers with the string "true" or "false".
        /// </summary>
        protected string Save_CmpRule()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Request.InputStream);						 //响应回调中的xml数据
            string dtrjs = doc.DocumentElement.InnerText;

            if (dtrjs.Trim() == "")
            { return "false"; }

            // At least six sections are needed, and every list must be at least as long as the row
            // ID list, or indexing below throws.
            string[] strrjs = dtrjs.Split(new char[] { '~' });

            string[] ParIDa = strrjs[0].Split(new char[] { ',' });
            string[] CompetencyIDa = strrjs[1].Split(new char[] { ',' });
            string[] CompetencyLevelIDa = strrjs[2].Split(new char[] { ',' });
            string[] RealLevelIDa = strrjs[3].Split(new char[] { ',' });
            string[] MatchRulesIDa = strrjs[4].Split(new char[] { ',' });
            string[] oper = strrjs[5].Split(new char[] { ',' });

            string sql = "";
                        
            for (int i = 0; i < ParIDa.Length; i++)
            {
                // A row without a match rule is skipped entirely, so it is neither inserted nor
                // updated.
                if (MatchRulesIDa[i] == null || MatchRulesIDa[i] == string.Empty)
                {
                    continue;
                }
                sql = "";
                // "0" inserts a full rule row, "1" changes only the MatchID of the row with that
                // ID, and any other flag leaves sql empty.
                if (oper[i] == "0")//插入一条记录
                {
                    // Doubling single quotes keeps each value inside its SQL string literal.
                    sql = @"insert into HR_CMP_CompetencyRule([ID],[CompetencyID],[CompetencyLevelID],[RealLevelID],[MatchID]) 
                                    values('" + ParIDa[i].Replace("'", "''") + "','" + CompetencyIDa[i].Replace("'", "''") +
                               "','" + CompetencyLevelIDa[i].Replace("'", "''") + "','" + RealLevelIDa[i].Replace("'", "''") + "','" + MatchRulesIDa[i].Replace("'", "''") + "')";
                }
                else if (oper[i] == "1")//修改一条记录规则
                {
                    sql = @"update HR_CMP_CompetencyRule set [MatchID]='" + MatchRulesIDa[i].Replace("'", "''") + "' where [ID] = '" + ParIDa[i].Replace("'", "''") + "'";
                }
                // The first statement that fails ends the loop with "false", and the rows after it
                // are not attempted.
                try
                {
                    DbUtils.RunCommand(sql);
                }
                catch
                {
                    return "false";
                }

            }
            return "true";

        }
        #endregion


        #region 选择职务
        /// <summary>
        /// Reads comma-separated job GUIDs and returns
        /// "jobName,categoryName,positionNames,positionIDs|" for each job. The names and IDs are
        /// joined by ";" in matching order, and only positions inside the user's permitted
        /// organization ranges are listed.
        /// </summary>
        private string doSelectJob()
		{
            // The ranges returned for this fixed permission key are passed to GetPositionByJob to
            // limit the positions it returns.
            string[] orgIdsArray = WebUtils.GetUserPermissionRanges(new Guid("de8faf24-33d6-471d-b442-96369de75e36"));

			string jsonstr = "";
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(Request.InputStream);						 //响应回调中的xml数据
			string ids = doc.DocumentElement.InnerText;
			
			string[] id_jobs = ids.Split(new char[] { ',' }); //取得职务id

			try
			{
				foreach ( string emp_id in id_jobs)
				{
					// Empty pieces, such as one left by a trailing comma, are skipped.
					if (emp_id != "")
					{
						Guid qid = new Guid(emp_id);//职务id
						//根据id取得职务
						Job job = new Job(qid);
                        //取得该职务下的职位信息
                        DataTable dt = Position.GetPositionByJob(job.ID, orgIdsArray);
						string posName = string.Empty;
						string posID = string.Empty;
						foreach (DataRow dr in dt.Rows)
						{
							if (posName != string.Empty)
							{
								posName += ";";
								posID += ";";
							}
							posName += dr["Name"].ToString();
							posID += dr["ID"].ToString();
						}

						jsonstr += job.Name + "," + job.Category.Name + "," + posName + "," + posID + "|";
					}
                }


			}
			catch 
			{
                // A failure on any job blanks the whole reply, so the client gets either every job
                // or nothing.
                jsonstr = "";
			}
			return jsonstr;
		}
        #endregion

        #region 选择能力标准
        /// <summary>
        /// Reads comma-separated competency GUIDs and returns "categoryFullName,id,code,content|"
        /// for each, using the category loaded from the competency's CategoryID.
        /// </summary>
        private string doSelCompetency()
        {
            string dtjson = "";
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Request.InputStream);						 //响应回调中的xml数据
            string dataids = doc.DocumentElement.InnerText;

            string[] id_datarjss = dataids.Split(new char[] { ',' }); //取得能力id

            try
            {
                foreach (string data_id in id_datarjss)
                {
                    if (data_id != "")
                    {
                        Guid qid = new Guid(data_id);//能力ID
                        //根据ID取得能力
                        Competency competency = new Competency(qid);

                        CompetencyCategory category = new CompetencyCategory(competency.CategoryID);//取得能力种类
                        //拼成要返回的字符串
                        dtjson += category.FullName + "," +competency.ID + "," + competency.Code + "," + competency.Content + "|";

                    }
                }


            }
            catch
            {
                // As in doSelectJob, any exception empties the whole reply.
                dtjson = "";
            }
            return dtjson;
        }
        #endregion

        /// <summary>
        /// Joins the scheme's rules as "ReqLevelID,RealLevelID,MatchID,MatchName" with "|" only
        /// between rows, so unlike the other handlers there is no trailing separator. A null table
        /// gives an empty string.
        /// </summary>
        private string doGetRulesByScheme(string schemeId)
        {
            DataTable dt = MatchingRules.GetListByScheme(schemeId);
            string rule = "";
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if ("" != rule)
                    {
                        rule += "|";
                    }
                    rule = rule + dr["ReqLevelID"].ToString() + "," + dr["RealLevelID"].ToString() + "," + dr["MatchID"].ToString() + "," + dr["MatchName"].ToString();
                }
            }
            return rule ;
        }

		#region WebForm 设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET SDesigner 所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so the Load handler is attached before the base class
			// starts the page events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
