/*
 * Lets the current employee choose, for each subordinate, who sends that subordinate's plans, and
 * saves the choices. On first load Init_KDXGrid turns the rows from
 * ProcessManageExecutor.GetAllUnder into grid XML with three cells per row: the name with the
 * employee id in tag, the position, and the sender with the sender id in value. A permission code
 * is also kept in ViewState. lbSure_Click reads the grid's DataXml back by the same cell
 * positions, inserts or updates executor records and collects errors in _errorMsg. Window_Close
 * then turns the result into the client script written to ltscript.
 */
#region Using

using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.ExceptionHandling;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks.Enterprise;

#endregion

namespace HrWebUIV92.MyPlan
{
	/// <summary>
	/// SetSenddown 的摘要说明。
	/// </summary>
	public class SetSenddown : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGrid1;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Held in ViewState so the value set on first load survives postbacks; it reads as an
        /// empty string until set.
        /// </summary>
        protected string RangeCode
        {
            get 
            {
                if (ViewState["RangeCode"] != null)
                {
                    return ViewState["RangeCode"].ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["RangeCode"] = value;
            }
        }
        private string _errorMsg = string.Empty;

        private void Page_Load(object sender, EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

            //加载多语言文件
            PrepareResources(typeof(SetSenddown));

            // Cleared on every request so a script written by an earlier postback does not run
            // again.
            ltscript.Text = "";

			if(!IsPostBack)
			{
                this.Init_KDXGrid();

                #region 初始化一个权限范围控件
                Guid[] programIdArr = new Guid[1];
                programIdArr[0] = new Guid("C76DF12A-6892-4559-A394-AF1D8BCD1043");
                // Computed only on the first load, for a single program id; later requests read it
                // from ViewState.
                RangeCode = WebUtils.GetPermissionCode(programIdArr);
                #endregion 
			}
		}

        private void Init_KDXGrid()
        {

            Employee cEmployee = WebUtils.CurrentEmployee;

            // Rows without their own sender show the current employee, marked as default, with
            // that employee's id as the cell value.
            string defaultSend = cEmployee.Name + HRResource.GetResource("(默认)", "009036040170");
            string defaultSendId = cEmployee.ID.ToString();
            //此处是找此发送者的下级
            DataTable subordinates = ProcessManageExecutor.GetAllUnder(cEmployee);

            #region 构造XML表格
            // The @@rows placeholder is replaced by the ROW elements written below, and the grid
            // takes the whole string as its data.
            string xml = @"<DATA>
									<ROWGROUP>
										@@rows
   									</ROWGROUP>
									<FUNCGROUP>		
									</FUNCGROUP>
								</DATA>
										";


            StringWriter sw = new StringWriter();
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(sw);
            //构造Grid的RowXML
            foreach (DataRow dr in subordinates.Rows)
            {
                ConvertDRToXml(dr,xmlWriter,defaultSend,defaultSendId);
            }
            

            xml = xml.Replace("@@rows", sw.ToString());
            #endregion

            // Caption order must match the cell order written by ConvertDRToXml, because
            // lbSure_Click reads cells 0 and 2 by position.
            KDXGrid1.Headers[0].Columns[0].Caption = HRResource.GetResource("员工姓名", "009036040154");
            KDXGrid1.Headers[0].Columns[1].Caption = HRResource.GetResource("所属职位", "009036040167");
            KDXGrid1.Headers[0].Columns[2].Caption = HRResource.GetResource("指定计划下达人", "009036040168");

            KDXGrid1.DataXml = xml;
        }

        /// <summary>
        /// senderName and senderId are passed by value, so replacing them for a row with its own
        /// sender affects that row only. IsSender is compared with the localized text for yes, so
        /// the data must hold the same string as the current resource. A match shows SenderName and
        /// SenderID; anything else shows the default passed in.
        /// </summary>
        private void ConvertDRToXml(DataRow dr, System.Xml.XmlTextWriter xmlWriter, string senderName, string senderId)
        {
            if (dr["IsSender"].ToString() == HRResource.GetResource("是", "009036039565"))
            {
                senderName = dr["SenderName"].ToString();
                senderId = dr["SenderID"].ToString();
            }
            
            xmlWriter.WriteStartElement("ROW");
            //收件人
            xmlWriter.WriteStartElement("CELL");

            xmlWriter.WriteStartAttribute("text");
            xmlWriter.WriteString(dr["Name"].ToString());
            xmlWriter.WriteEndAttribute();

            xmlWriter.WriteStartAttribute("value");
            xmlWriter.WriteEndAttribute();
            
            // The employee id travels in tag while value stays empty; lbSure_Click parses this
            // cell's tag.
            xmlWriter.WriteStartAttribute("tag");
            xmlWriter.WriteString(dr["EM_ID"].ToString());
            xmlWriter.WriteEndAttribute();
            
            xmlWriter.WriteEndElement();
            //收件人职位

            xmlWriter.WriteStartElement("CELL");


            xmlWriter.WriteStartAttribute("text");
            xmlWriter.WriteString(dr["PName"].ToString());
            xmlWriter.WriteEndAttribute();

            xmlWriter.WriteStartAttribute("value");
            xmlWriter.WriteEndAttribute();
            
            xmlWriter.WriteStartAttribute("tag");
            xmlWriter.WriteEndAttribute();
            
            xmlWriter.WriteEndElement();


            //发件人
            xmlWriter.WriteStartElement("CELL");

            xmlWriter.WriteStartAttribute("text");
            xmlWriter.WriteString(senderName);
            xmlWriter.WriteEndAttribute();

            // The sender id is kept in value, which lbSure_Click parses as a Guid, so it must be a
            // GUID string.
            xmlWriter.WriteStartAttribute("value");
            xmlWriter.WriteString(senderId);
            xmlWriter.WriteEndAttribute();
            
            xmlWriter.WriteStartAttribute("tag");
            xmlWriter.WriteEndAttribute();
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();

          
  
        }



		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//

			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            btn_sure.Text = HRResource.GetResource("确定", "009036040171");
            btn_cancel.Text = HRResource.GetResource("取消", "009036039579");

		}
		#endregion

        /// <summary>
        /// 确定
        /// 要控数据有效性，及发送者和收件人的相等
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbSure_Click(object sender, EventArgs e)
        {
            // The current employee's primary position is written as the modifying position on
            // every insert and update.
            Employee cEmployee = WebUtils.CurrentEmployee;
            Position cPosition = cEmployee.PrimaryPosition;

            #region 
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml(this.KDXGrid1.DataXml);

            XmlNodeList xnodelist = xdoc.GetElementsByTagName("ROW");
                      
            //entryentity:<ROW> <CELL text=  tag= /> <CELL text= tag= /> </ROW>
            foreach (XmlElement xnode in xnodelist)
            {
                //行节点集合： <CELL text= value=  tag=>员工姓名</CELL> <CELL text= tag= /> <CELL text= tag= /> <CELL text= tag= /> </ROW>
                XmlNodeList row_nodecollection = xnode.ChildNodes;

                // Both ids are parsed before the try block, so a missing or malformed value throws
                // out of the handler instead of being added to _errorMsg.
                Guid emId = new Guid(((XmlElement)row_nodecollection[0]).GetAttribute("tag")); //"tag"对应员工ID
                Guid senderId = new Guid(((XmlElement)row_nodecollection[2]).GetAttribute("value")); //"value"对应发送者ID

                // A row whose sender is the employee itself is skipped, and nothing is written for
                // it.
                if (emId != senderId)
                {
                    ProcessManageExecutor cProcessExecutor = ProcessManageExecutor.GetProcessManageExecutor(emId);
                    try
                    {
                        // With no executor record, the default case (the current employee as
                        // sender) needs nothing stored. Any other sender gets a new record with
                        // zero interval, empty ids and DateTime.MinValue.
                        if (cProcessExecutor == null)
                        {
                            //计划执行人默认情况，收件人就是发件人，不用在写入过程执行表
                            if (cEmployee.ID == senderId)
                            {
                                continue;
                            }
                            else
                            {
                                ProcessManageExecutor.Insert(emId, 0, Guid.Empty, Guid.Empty, DateTime.MinValue, senderId, cPosition.ID);
                            }
                        }
                        else
                        {
                            //仅修改计划发送者

                            if (cProcessExecutor.SenderID != senderId)
                            {
                                // An existing record is rewritten only when the sender changed.
                                // The interval values, ModifyPositionID and ModifyDate are passed
                                // back as read, and an empty interval id becomes Guid.Empty.
                                Guid WeekIntervalFuncId = Guid.Empty;
                                if (cProcessExecutor.FWeekPlanIntervalID != "")
                                {
                                    WeekIntervalFuncId = new Guid(cProcessExecutor.FWeekPlanIntervalID);
                                }
                                cProcessExecutor.Update((int)cProcessExecutor.WeekPlanInterval, WeekIntervalFuncId, cProcessExecutor.ModifyPositionID, cProcessExecutor.ModifyDate, senderId, cPosition.ID);
                                
                            }
                        }

                    }
                    catch (Exception Ex)
                    {
                        // Messages are appended with no separator and the loop goes on to the next
                        // row, so one failure does not stop the rest.
                        _errorMsg += Ex.Message;
                    }
                }
            }
            #endregion
            Window_Close();
        }

        private void Window_Close()
        {
            if (_errorMsg != string.Empty)
            {
                // JavaScriptStringEncode escapes the message so it stays inside the single-quoted
                // argument; when there are errors, the window stays open.
                ltscript.Text = "showErrorMsg('" + HttpUtility.JavaScriptStringEncode(_errorMsg) + "');";
            }
            else
            {
                // With no errors the page sets pageReturnValue to true and closes the window.
                ltscript.Text = "pageReturnValue=true;window.close();";
            }
        }
	}
}
