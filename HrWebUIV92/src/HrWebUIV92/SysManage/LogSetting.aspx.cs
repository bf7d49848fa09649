/*
 * Shows three logging switches in a table and saves them to two stores. On every request Page_Load
 * reloads an XML settings file and rebuilds the rows. The first two check boxes take their state
 * from the checked attribute of root children named System and Permission, and the third takes its
 * state from an FStartup column in HR_Pub_LogSetting. The save handler walks the rows, sends the
 * Operation box to the database and each other box to the XML element with the same name when one
 * exists, then writes the file back. Both steps share m_xmlDoc, which must be loaded before the
 * handler runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Xml;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager ;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Security;
using Kingdee.ERP.HRMS.BusinessObject.Approval;

using Kingdee.HR.Base;
using Kingdee.HR.Base.Service;
using Kingdee.BOS;

namespace HrWebUIV92.SysManage
{
    public class LogSetting : KDBasePage
	{
        /// <summary>
        /// Settings document loaded by GetXmlDoc during Page_Load; because Load runs before
        /// postback events, lbSave_Click edits this same instance and saves it.
        /// </summary>
        protected XmlDocument m_xmlDoc;   
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.Table tbReport;
        protected System.Web.UI.WebControls.Literal ltscript;
			
        private void Page_Load(object sender, System.EventArgs e)
        {            
            PrepareResources(typeof(LogSetting));
           
            // Cleared on each request so an alert from the previous save is not shown again.
            ltscript.Text = "";
            //给表格添加属性 
            tbReport.Attributes.Add("bordercolor", "#979795");

            // Loaded on every request, not only the first, because the save handler needs the
            // document on a postback too.
            GetXmlDoc();
            
            CheckBox checkbox;
            TableRow tableRow = new TableRow();
            tableRow.Attributes.Add("Height", "19px");
            tableRow.Attributes.Add("bgColor", "#EFF3F4");

            TableCell cellSeq = new TableCell();
            TableCell cellName = new TableCell();
            TableCell cellSetting = new TableCell();

            cellSeq.Text = "1";
            cellName.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统日志", "009019027932");


            // The checked state set here is what a first visit shows; on a postback the page then
            // applies the posted state of the box with the same ID, and that is what the save
            // handler reads.
            if (GetXmlNodeChecked("System"))
            {
                checkbox = new CheckBox();
                // The check box ID must match the XML element name, because the save handler uses
                // it as the tag to look up.
                checkbox.ID = "System";
                checkbox.Checked = true;
                cellSetting.Controls.Add(checkbox);
            }
            else
            {
                checkbox = new CheckBox();
                checkbox.ID = "System";
                checkbox.Checked = false;
                cellSetting.Controls.Add(checkbox);
            }

            tableRow.Cells.Add(cellSeq);
            tableRow.Cells.Add(cellName);
            tableRow.Cells.Add(cellSetting);

            tbReport.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableRow.Attributes.Add("Height", "19px");

            cellSeq = new TableCell();
            cellName = new TableCell();
            cellSetting = new TableCell();

            cellSeq.Text = "2";
            cellName.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("权限日志", "009019027933");

            if (GetXmlNodeChecked("Permission"))
            {
                checkbox = new CheckBox();
                checkbox.ID = "Permission";
                checkbox.Checked = true;
                cellSetting.Controls.Add(checkbox);
            }
            else
            {
                checkbox = new CheckBox();
                checkbox.ID = "Permission";
                checkbox.Checked = false;
                cellSetting.Controls.Add(checkbox);
            }

            tableRow.Cells.Add(cellSeq);
            tableRow.Cells.Add(cellName);
            tableRow.Cells.Add(cellSetting);

            tbReport.Rows.Add(tableRow);

            // 职员与组织单元操作日志的记录开关不再放入XML文件
            tableRow = new TableRow();
            // The shaded background alternates by row, so the first and third rows share it.
            tableRow.Attributes.Add("Height", "19px");
            tableRow.Attributes.Add("bgColor", "#EFF3F4");

            cellSeq = new TableCell();
            cellName = new TableCell();
            cellSetting = new TableCell();

            cellSeq.Text = "3";
            cellName.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员与组织单元操作日志", "009019028178");

            if (IsStartUp())
            {
                checkbox = new CheckBox();
                // "Operation" has no XML element; the save handler recognises this ID and routes
                // it to the database instead.
                checkbox.ID = "Operation";
                checkbox.Checked = true;
                cellSetting.Controls.Add(checkbox);
            }
            else
            {
                checkbox = new CheckBox();
                checkbox.ID = "Operation";
                checkbox.Checked = false;
                cellSetting.Controls.Add(checkbox);
            }

            tableRow.Cells.Add(cellSeq);
            tableRow.Cells.Add(cellName);
            tableRow.Cells.Add(cellSetting);

            tbReport.Rows.Add(tableRow);

        }

        private void GetXmlDoc()
        {
            string xmlFile = Server.MapPath("..\\Public\\LogSetting.xml");
            m_xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as a referenced
            // DTD.
            m_xmlDoc.XmlResolver = null;
            m_xmlDoc.Load(xmlFile);
        }

        /// <summary>
        /// Get XmlData
        /// </summary>
        /// <returns></returns>
        private DataTable GetXmlData()
        {
            DataTable dt = new DataTable();

            dt.Columns.Add(new DataColumn("title", typeof(string)));
            dt.Columns.Add(new DataColumn("id", typeof(string)));
            dt.Columns.Add(new DataColumn("checked", typeof(string)));
            dt.Columns.Add(new DataColumn("enabled", typeof(string)));

            XmlElement rootElement = m_xmlDoc.DocumentElement;

            XmlElement applicationElement = (XmlElement)rootElement.SelectSingleNode("Application");

            if (applicationElement.HasChildNodes)
            {
                XmlNodeList cNodeList = applicationElement.ChildNodes;

                GetXmlNodes(cNodeList, dt);

            }

            return dt;
        }




        /// <summary>
        /// Get XmlNodes
        /// </summary>
        /// <param name="subXmlNodeList"></param>
        /// <param name="dt"></param>
        private void GetXmlNodes(XmlNodeList subXmlNodeList, DataTable dt)
        {
            for (int i = 0; i < subXmlNodeList.Count; i++)
            {
                XmlNodeType nodeType = subXmlNodeList[i].NodeType;

                if (nodeType == XmlNodeType.Element)
                {
                    XmlElement element = (XmlElement)subXmlNodeList[i];

                    XmlAttributeCollection attribs = element.Attributes;
                    XmlAttribute title = (XmlAttribute)attribs.GetNamedItem("text");
                    XmlAttribute chk = (XmlAttribute)attribs.GetNamedItem("checked");
                    XmlAttribute enabled = (XmlAttribute)attribs.GetNamedItem("enabled");


                    DataRow dr_Add = dt.NewRow();

                    dr_Add[0] = title.Value;
                    dr_Add[1] = element.Name;
                    dr_Add[2] = chk.Value.Trim();
                    dr_Add[3] = enabled.Value.Trim();

                    dt.Rows.Add(dr_Add);

                    if (element.HasChildNodes)
                    {
                        XmlNodeList cNodeList = element.ChildNodes;
                        GetXmlNodes(cNodeList, dt);
                    }

                }
            }
        }

        /// <summary>
        /// Get the CheckBox value of the setting file
        /// </summary>
        /// <param name="nodeTag">Node tag</param>
        /// <returns>True or False</returns>
        private bool GetXmlNodeChecked(string nodeTag)
        {
            XmlElement rootElement = m_xmlDoc.DocumentElement;
            // An XPath made of a bare name selects only a direct child of the root, so an element
            // with that name nested deeper is not found and the switch reads as off.
            XmlNode node = rootElement.SelectSingleNode(nodeTag);

            if (node == null)
                return false;

            if (node.NodeType == XmlNodeType.Element)
            {
                XmlElement element = (XmlElement)node;
                XmlAttributeCollection attribs = element.Attributes;
                // The element must carry a checked attribute; its value is trimmed and compared
                // case-insensitively, so " True " gives true and "yes" gives false.
                XmlAttribute chk = (XmlAttribute)attribs.GetNamedItem("checked");
                string status = chk.Value.Trim();

                if (status.ToLower() == "true")
                    return true;
                else
                    return false;
            }

            return false;
        }



		#region Web 窗体设计
		protected override void OnInit(EventArgs e)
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
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
    
        }
		#endregion		

		/// <summary>
        /// save
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            if (this.tbReport == null)
                return;

            XmlElement rootElement = m_xmlDoc.DocumentElement;

            // The last cell of each row holds one check box as its first control, which is the
            // layout Page_Load builds; rows are read from index 1 on.
            for (int i = 1; i < this.tbReport.Rows.Count; i++)
            {
                TableCell tc = this.tbReport.Rows[i].Cells[this.tbReport.Rows[i].Cells.Count - 1];

                CheckBox checkbox = (CheckBox)tc.Controls[0];

                string checkboxId = checkbox.ID.ToString().Trim();

                // The database switch is written at once, so it stays changed even if the file
                // save below fails.
                if (checkboxId == "Operation")
                {
                    // 职员与组织单元操作日志
                    SaveLogSetting(checkbox.Checked);
                    continue;
                }

                // Unlike the read in GetXmlNodeChecked, this finds the first element with the tag
                // at any depth below the root, in document order; with no match the box is
                // skipped.
                XmlNodeList nodeList = rootElement.GetElementsByTagName(checkboxId);

                if ((nodeList.Count > 0) && nodeList[0].NodeType == XmlNodeType.Element)
                {
                    try
                    {
                        XmlElement element = (XmlElement)nodeList[0];

                        if (checkbox.Checked)
                        {
                            element.SetAttribute("checked", "true");
                        }
                        else
                        {
                            element.SetAttribute("checked", "false");
                        }

                    }
                    catch (System.Xml.XmlException err)
                    {
                        Response.Write(err.Message.ToString());
                    }
                }
            }

            string curPath = Server.MapPath("..\\Public\\LogSetting.xml");

            try
            {
                // The file is rewritten in full from the in-memory document; any exception gets
                // the same write-permission message instead of the success alert.
                m_xmlDoc.Save(curPath);
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009019028176") + "');";
            }
            catch
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("请先设置路径WEB服务器[SiteFile\\WebUI\\Public]的目录安全性，给予[Users]用户组[写入]权限！", "009019028177") + "');";
            }
        }

        /// <summary>
        /// 更新职员与组织单元日志记录的开关
        /// </summary>
        /// <param name="isStartUp">采用外部传入的开关参数，而不是直接取checkbox的值，便于本类中其他方法直接调用，无需考虑checkbox控件</param>
        private void SaveLogSetting(bool isStartUp)
        {
            // The single ? placeholder is bound by position to the 1 or 0 built below, so the
            // check box state is passed as a parameter, not spliced into the SQL.
            string sql = "update HR_Pub_LogSetting set FStartup=? where FID='6305AD93-728B-466A-A2C3-3CF38B11014C'";

            int startUp = 0;
            if (isStartUp)
            {
                startUp = 1;
            }

            // Updates only the row with this fixed FID; if that row does not exist, the update
            // matches nothing.
            DbUtils.RunCommand(sql, DbUtils.MakeInt32InParam("", startUp));
        }

        /// <summary>
        /// （判断是否启用）职员与组织单元的操作日志
        /// </summary>
        /// <returns></returns>
        private bool IsStartUp()
        {
            DataTable dtable;
            string strSql = "select FStartup from HR_Pub_LogSetting WHERE FID='6305AD93-728B-466A-A2C3-3CF38B11014C' ";
            DbUtils.RunSelectCommand(strSql, out dtable);

            string startUppara = "0";
            // With no matching row the switch reads as off; only the text "1" in FStartup turns it
            // on, so 0, an empty value or any other value gives false.
            if (dtable.Rows.Count > 0)
            {
                startUppara = dtable.Rows[0]["FStartup"].ToString();
            }

            return (startUppara == "1");
        }
    }
}
