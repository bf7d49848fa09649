/*
 * Answers small client requests with plain text instead of page markup. Page_Load reads the
 * "source" request value, runs exactly one matching private handler, and writes that handler's
 * string as the entire response body. An unknown or missing source gives an empty body. Handlers
 * read their inputs from request values or from an XML request body. They call business objects
 * such as Position, Employee, RightGroup, CCAccount and Right, or run one SQL count. Each result
 * is reduced to a short string: empty or a localized message, "true"/"false", "1"/"0", or a
 * comma-joined list of names. No state is shared between handlers.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using System.Web;
using System.Text;
using System.Data;
using Kingdee.K3.HR.Common.Log;

namespace HSWebUI.SysManage
{
	public class GetDataForClient : KDBasePage
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(GetDataForClient));
			string result="";
			// The Request indexer looks in the query string, form, cookies and server variables in
			// turn, and the case labels must match exactly, including letter case.
			switch (Request["source"])
			{
				case "positionSetting":
					result=positionSettingExceed();
					break;
                case "CheckEmployeeTypeInPosition":
                    result = CheckEmployeeTypeInPosition();
                    break;
                case "SetEmployeeTypeInPosition":
                    result = SetEmployeeTypeInPosition();
                    break;
                case "CheckIsSystemGroup":
                    result = CheckIsSystemGroup();
                    break;
                case "CheckSalaryAddParamSetting":
                    result = CheckSalaryAddParamSetting();
                    break;
                case "GetPositionNameByIDS":
                    result = GetPositionNameByIDS();
                    break;
                case "DelUserGroupPosition":
                    result = DelUserGroupPosition();
                    break;
                case "IsGrantedForAcc":
                    result = IsGrantedForAcc();
                    break;
                case "SetDefaultRangeStatus":
                    result=SetDefaultRangeStatus();
                    break;
				default:
					break;
			}
			// Clear discards anything already buffered, so the client receives only the handler's
			// string; End then stops the rest of the page pipeline.
			Response.Clear();
			Response.Write(result);
			Response.End();
		}
        /// <summary>
        /// 验证绩效指标库维护页面中，“同一组织单元下不能添加重复的指标”
        /// 2009.07.13
        /// </summary>
        private string CheckSalaryAddParamSetting()
        {
            // Returns empty when the indicator is not yet bound to this unit, otherwise the
            // localized duplicate message.
            string result = "";
            string targetID = "";
            string Unitid = "";
            if (this.Page.Request["Target_ID"] != null && this.Page.Request["Target_ID"].ToString() != string.Empty)
            {
                targetID = this.Page.Request["Target_ID"];
            }
            if (this.Page.Request["UnitCode"] != null && this.Page.Request["UnitCode"].ToString() != string.Empty)
            {
                Unitid = this.Page.Request["UnitCode"];
            }
            // Counts parameter-value rows whose binding schema belongs to the indicator and whose
            // value equals the unit code; both inputs go in as SQL parameters rather than being
            // spliced into the text.
            string sql = @"select count(*) from HR_TS_ParameterBindSchema a
                            join HR_TS_ParameterValue b on a.Schema_ID   = b.BindSchema_ID
                            where a.target_id=@TargetID and value=@UnitCode";
            IDbDataParameter[] parameters = new IDbDataParameter[]
            {
                new System.Data.SqlClient.SqlParameter("@TargetID", targetID),
                new System.Data.SqlClient.SqlParameter("@UnitCode", Unitid)
            };

            object bindCount = DbUtils.RunScalarCommand(sql, parameters);
            // For example, a count of 1 or more yields the message, while a count of 0 leaves the
            // result empty.
            if (bindCount != null && bindCount.ToString() != string.Empty)
            {
                result = int.Parse(bindCount.ToString()) > 0 ? HRResource.GetResource("同一组织单元下不能添加重复的指标！", "009019028084") : "";
            }
            return result;
        }
		private string positionSettingExceed()
		{
			// Falls back to "0" when IsAllowExceed is absent or empty.
			string allowExceed="0";
			if (Request["IsAllowExceed"]!=null && Request["IsAllowExceed"].ToString()!=string.Empty)
			{
				allowExceed=Request["IsAllowExceed"].ToString();
			}
			string result=string.Empty;
			result=Position.IsEnableChangeAllowExceed(allowExceed);
			// A non-empty string from Position is passed back as-is; "1" is returned only when
			// Position returned an empty string.
			if (result!=string.Empty)
			{
				return result;
			}
			return "1";
		}

        private string CheckEmployeeTypeInPosition()
        {
            //员工类型ID
            string employeeType = Request["EmpTypeID"];
            string type = Request["Type"];
           // Both values are parsed directly, so a missing or non-numeric EmpTypeID or Type throws
           // out of Page_Load instead of returning a message.
           bool checkResult = Employee.CheckEmployeeTypeInPosition(short.Parse(employeeType),int.Parse(type));
          if (!checkResult)
          {
              return HRResource.GetResource("当前类别下有职员存在不能进行类别切换操作，请先切换相应职员的员工类别，然后再执行该操作！", "009019028083");
          }
            return "";
        }

        //职位员工类型设置
        private string SetEmployeeTypeInPosition()
        {
            string employeeTypeIDs = Request["EmpTypeIDs"];
            string type = Request["Type"];
            // Any exception's message becomes the response body; an empty body means the update
            // completed.
            try
            {
                //人事类型IDs
                Employee.SetEmployeeTypeInPosition(employeeTypeIDs, int.Parse(type));
            }
            catch(Exception ex)
            {
                return ex.Message;
            }
            return "";
        }


        /// <summary>
        /// 在功能授权配置页面是否必须管理系统权限组
        /// </summary>
        /// <returns>true:选中了系统权限组</returns>
        private string CheckIsSystemGroup()
        {
            string ids = Request["SelectedIDs"];
            // SelectedIDs is a comma-separated list in which every entry must parse as a Guid.
            string[] arrIDS = ids.Split(',');
            string result = "false";
            foreach (string i in arrIDS)
            {
                RightGroup rg = new RightGroup(new Guid(i));
                int typevalue = (int)rg.Type;
                
                // Type value 0 marks a system group, and the loop stops at the first one; for
                // "g1,g2", where only g2 has type 0, the result is "true" after two lookups.
                if (typevalue == 0)
                {
                    result = "true";
                    break;
                }
            }
            return result;
        }


        /// <summary>
        /// 返回职位ID对应的名称
        /// </summary>
        private string GetPositionNameByIDS()
        {
            string ids = "";
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // posted XML.
            doc.XmlResolver = null;
            doc.Load(Request.InputStream);
            // Only the first IDS element is read; its text is a comma-separated list of position
            // Guids.
            ids = doc.GetElementsByTagName("IDS").Item(0).InnerText;
            string[] arrIDS = ids.Split(',');
            string result = "";
            StringBuilder sb = new StringBuilder();
            foreach (string i in arrIDS)
            {
                // Empty entries are skipped, so a trailing comma in "g1,g2," adds no lookup.
                if (i != string.Empty)
                {
                    Position p = new Position(new Guid(i));
                    if (p != null)
                    {
                        sb.Append(p.FullName + ",");
                    }
                }
            }
            result = sb.ToString();
            // Drops the final separator, e.g. "Sales Manager,Clerk," becomes "Sales
            // Manager,Clerk".
            if (result.EndsWith(","))
            {
                result = result.Substring(0, result.Length - 1);
            }
            return result;
        }


        private string DelUserGroupPosition()
        {
            string ids, names;
            string[] arrIDS;
            // Stays "false" if anything up to and including the event-log write throws, because
            // the outer catch leaves the result unchanged.
            string result = "false";

            try
            {
                Guid groupId = new Guid(this.Request.Params["GroupID"]);
                RightGroup rg = new RightGroup(groupId);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(Request.InputStream);

                ids = doc.GetElementsByTagName("IDS").Item(0).InnerText;
                // Names is used only for the log text; the deletion itself is driven by the IDS
                // list alone.
                names = doc.GetElementsByTagName("Names").Item(0).InnerText;
                arrIDS = ids.Split(',');

                // Deletion runs before any logging, and "true" is set only after the event log
                // entry has been written.
                rg.DeletePosition(arrIDS);

                LogApp log = new LogApp(LogType.System);
                log.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
                log.MessageType = EventLogEntryType.Information;
                log.Source = HRResource.GetResource("权限组管理－成员管理－删除", "009019028085");
                log.Message = HRResource.GetResource("在权限组“", "009019028086") + rg.Name + HRResource.GetResource("”中删除成员：", "009019028087") + names;
                log.WriteEventLog();

                result = "true";

                // Per-member logging has its own try, so a failure here is only logged as a
                // warning and the response stays "true".
                try
                {
                    string[] names_array = names.Split(',');

                    for (int i = 0; i < names_array.Length; i++)
                    {
                        // Writes one entry per name; for "A,B" two entries are written, each
                        // pairing the group name with one member.
                        LogProxy.Info("HRC00077", string.Format(HRResource.GetResource("删除权限组成员：{0}({1})", "009019054785"), rg.Name, names_array[i]));
                    }
                }
                catch (Exception ex)
                {
                    LogProxy.Warn(ex.Message, ex);
                }       
            }
            catch
            {
            }
            return result;
        }


        /// <summary>
        /// 判断职位是不是授权人
        /// </summary>
        private string IsGrantedForAcc()
        {
            // The value is trimmed first, so a blank or whitespace-only accId returns "false"
            // without a lookup.
            string accId = Request["accId"].Trim();
            string result = "false";
            if (accId != "")
            {
                Guid ccAccId = new Guid(accId);
                //判断职位是不是授权人
                if (CCAccount.IsGranted(ccAccId))
                {
                    result = "true";
                }
                else
                {
                    result = "false";
                }
            }
            return result;
        }

        private string SetDefaultRangeStatus()
        {
            // All three request values are required, because calling ToString on a missing value
            // throws before Right is called.
            Guid positionID = new Guid(Request["positionID"].ToString());
            Guid rightID = new Guid(Request["rightID"].ToString());
            string status = Request["status"].ToString();
            bool isSuccess = Right.SetDefaultRangeStatus(positionID, rightID, status);
            string result = "";
            // The bool from Right is mapped to "1" for success and "0" otherwise.
            if (isSuccess)
            {
                result = "1";
            }
            else
            {
                result = "0";
            }
            return result;
        }
        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent must run before base.OnInit so that Page_Load is attached to
			// Load before the page lifecycle continues.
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
