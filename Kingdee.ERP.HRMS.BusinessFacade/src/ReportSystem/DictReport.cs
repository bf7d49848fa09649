using System;
using System.Xml;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using System.IO;
using Microsoft.Win32;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Exceptions;
using Kingdee.ERP.HRMS.DataAccess.ReportDB;
using System.EnterpriseServices;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.DataAccess;
using System.Data.OleDb;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	/// <summary>
	/// 字典式报表业务逻辑类
	/// </summary>
	[Transaction(TransactionOption.Required)]
	[Serializable()]
	public class DictReport
	{
		public DictReport()
		{
		}

		#region 是否修改
		/// <summary>
		/// 是否修改
		/// </summary>
		public bool Changed
		{
			get
			{
				return GetXmlChanged();
			}
			set
			{
				SetXmlChanged(value);
			}
		}
		#endregion 是否修改

		#region 修改日期
		/// <summary>
		/// 修改日期
		/// </summary>
		public DateTime XmlDateTime
		{
			get
			{
				return GetXmlDateTime();
			}
			set
			{
				SetXmlDateTime(value);
			}
		}
		#endregion 修改日期

		#region 获取人力系统路径
		/// <summary>
		/// 获取人力系统路径
		/// </summary>
		private string GetHrmsPath()
		{
			RegistryKey key =
				KDRegistryInfo.Instance.GetRegistryKey("SOFTWARE\\KINGDEE\\KDHR",
					HRMSRuntime.DbSetting.K3Version);

			string hrms_path = key.GetValue("Path").ToString().Trim();

			// Adds a trailing backslash so that relative parts can be appended straight on.
			if (!hrms_path.EndsWith("\\"))
			{
				hrms_path = hrms_path + "\\";
			}

			return hrms_path;
		}
		#endregion 获取人力系统路径

		#region 获取HRMS_WebReportTableXml表数据
		/// <summary>
		/// 获取HRMS_WebReportTableXml表数据
		/// </summary>
		public static bool ExistWebReportTableXml()
		{
			string sSQL;
			DbInfo filter = new DbInfo();
			sSQL = @"SELECT COUNT(*) FROM HRMS_WebReportTableXml";
			object tableCount = filter.RunScalarCommand(sSQL);
			// Treats an empty table as "not built yet"; COUNT(*) always returns one row, so the
			// cast does not see null.
			if ((int)tableCount <= 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 获取数据库xml文档
		/// </summary>
		/// <param name="language"></param>
		/// <param name="tableid"></param>
		/// <returns></returns>
		public string GetHrdbTableXml(string language, Guid tableid)
		{
			string sSQL;
			// Language codes other than "zh-cht" and "en" fall back to the default column. Here
			// the match is case-sensitive, while the Mapping methods lowercase the code first.
			switch (language)
			{
				case "zh-cht":
					sSQL = @"SELECT TOP 1 FHrdbXml_CHT FROM HRMS_WebReportTableXml Where FTableID = ?";
					break;
				case "en":
					sSQL = @"SELECT TOP 1 FHrdbXml_EN FROM HRMS_WebReportTableXml Where FTableID = ?";
					break;
				default:
					sSQL = @"SELECT TOP 1 FHrdbXml FROM HRMS_WebReportTableXml Where FTableID = ?";
					break;
			}
			object objResult = DbUtils.RunScalarCommand(sSQL, DbUtils.MakeGuidInParam("@FTableID", tableid));

			// A missing per-table XML comes back as an empty string. MappingGroupNode then leaves
			// that table out.
			if (objResult == DBNull.Value)
			{
				return "";
			}
			return (string)objResult;
		}
		#endregion 获取HRMS_WebReportTableXml表数据

		#region 获取HRMS_WebReportXml表数据
		/// <summary>
		/// 获取HRMS_WebReportXml表数据
		/// </summary>
		public string GetHrdbXml(string language)
		{
			string sSQL;
			switch (language)
			{
				case "zh-cht":
					sSQL = @"SELECT TOP 1 HrdbXml_CHT FROM HRMS_WebReportXml";
					break;
				case "en":
					sSQL = @"SELECT TOP 1 HrdbXml_EN FROM HRMS_WebReportXml";
					break;
				default:
					sSQL = @"SELECT TOP 1 HrdbXml FROM HRMS_WebReportXml";
					break;
			}
			object objResult = DbUtils.RunScalarCommand(sSQL);

			// The whole-database XML is required; a NULL value throws instead of returning empty.
			if (objResult == DBNull.Value)
			{
				throw new BaseDBArgumentNullException();
			}
			return (string)objResult;
		}

		/// <summary>
		/// 返回HRMS_WebReportXml表中Changed列值
		/// </summary>
		private bool GetXmlChanged()
		{
			string sSQL;
			DbInfo filter = new DbInfo();
			sSQL = @"
						SELECT TOP 1 Changed
							FROM HRMS_WebReportXml
					";
			object objResult = filter.RunScalarCommand(sSQL);
			// These getters cast directly, so the HRMS_WebReportXml row must exist and the column
			// must not be NULL.
			return (bool)objResult;
		}

		/// <summary>
		/// 报表数据更新日期
		/// </summary>
		private DateTime GetXmlDateTime()
		{
			string sSQL;
			DbInfo filter = new DbInfo();
			sSQL = @"
						SELECT TOP 1 FMakeXmlTime
							FROM HRMS_WebReportXml
					";
			object objResult = filter.RunScalarCommand(sSQL);
			return (DateTime)objResult;
		}

		/// <summary>
		/// 更改HRMS_WebReportXml表中Changed列值
		/// </summary>
		private void SetXmlChanged(bool value)
		{
			string sSQL;
			DbUpdate filter = new DbUpdate();
			// No WHERE clause: every row is updated, on the assumption that the table holds a
			// single row.
			sSQL = @"
						UPDATE HRMS_WebReportXml
							SET Changed = ?
					";
			filter.RunCommand(sSQL, DbUtils.MakeBitInParam("@Changed", value));
		}

		/// <summary>
		/// 更改HRMS_WebReportTableXml表中Changed列值
		/// </summary>
		public static void SetTableXmlChanged(int changed)
		{
			string sSQL;
			DbUpdate filter = new DbUpdate();
			// Sets FChanged on every table row at once, not one table.
			sSQL = @"
						UPDATE HRMS_WebReportTableXml
							SET FChanged = ?
					";
			filter.RunCommand(sSQL, DbUtils.MakeInt32InParam("@Changed", changed));
		}

		/// <summary>
		/// 报表数据更新日期
		/// </summary>
		private void SetXmlDateTime(DateTime value)
		{
			string sSQL;
			DbUpdate filter = new DbUpdate();
			sSQL = @"
						UPDATE HRMS_WebReportXml
							SET FMakeXmlTime = ?
					";
			filter.RunCommand(sSQL, DbUtils.MakeDateTimeInParam("@Changed", value));
		}

		#endregion 获取HRMS_WebReportXml表数据

		#region 获取失败原因
		public static string GetIssueFailedInfo(Guid reportId)
		{
			DictReportDBInfo rpt = new DictReportDBInfo();
			return rpt.GetIssueFailedInfo(reportId);
		}
		#endregion

		#region 测试WebService
		/// <summary>
		/// 测试WebService
		/// </summary>
		public void TestWebService(string tel, string address, string postalCode)
		{
			DictReportDBUpdate update = new DictReportDBUpdate();
			update.TestWebService(tel, address, postalCode);
		}
		#endregion 测试WebService

		#region VB.Net更新WEB数据字典表调用的方法
		/// <summary>
		/// 读取t_TableDescription与t_FieldDescription表数据
		/// </summary>
		/// <returns></returns>
		public static DataTable GetTableInfo2K3()
		{
			string sqlCondition;
			DataTable tblTableInfo;
			DbInfo dbSvc = new DbInfo();
			// Only tables with FTableID above 128000 are read, ordered by subsystem and table.
			sqlCondition = @"
						SELECT * FROM t_TableDescription A 
							JOIN t_FieldDescription B 
								ON A.FTableID = B.FTableID
						WHERE A.FTableID > 128000
							ORDER BY A.FSubSystemID, A.FTableID, A.FTableName
					";
			dbSvc.RunSelectCommand(sqlCondition, out tblTableInfo);
			return tblTableInfo;
		}
		#endregion VB.Net更新WEB数据字典表调用的方法

		#region 获取K3中存储数据库XML路径
		/// <summary>
		/// 获取K3中存储数据库XML路径
		/// </summary>
		public string GetDbXmlPath(string language, string dbName)
		{
			string hrmsPath = GetHrmsPath();

			// dbName is joined with no separator, so the file name comes out as dbName followed by
			// hrdb.xml, for example "Xhrdb.xml".
			hrmsPath = hrmsPath + "SiteFile\\WebUI\\XML\\" + dbName;

			switch (language)
			{
				case "zh-cht":
					return hrmsPath + "hrdbCHT.xml";
				case "en":
					return hrmsPath + "hrdbEN.xml";
				default:
					return hrmsPath + "hrdb.xml";
			}
		}
		#endregion 获取K3中存储数据库XML路径

		#region 更新数据库XML
		/// <summary>
		/// 更新数据库XML
		/// </summary>
		public void UpdateHrdbXml(string language, string dbName)
		{
			string xmlDbPath = GetDbXmlPath(language, dbName);

			#region 创建XML文件
			XmlDocument xmlDb = new XmlDocument();

			// Clears read-only and similar attributes so that Save can overwrite an existing file.
			if (File.Exists(xmlDbPath))
			{
				File.SetAttributes(xmlDbPath, FileAttributes.Normal);
			}

			string hrdbXml = GetHrdbXml(language);

			xmlDb.LoadXml(hrdbXml);

			xmlDb.Save(xmlDbPath);
			#endregion 创建XML文件
		}

		#endregion 更新数据库XML

		#region *********************实时业务的处理***************************

		#region 创建新表————需要在系统管理数据库同步实现对应的DB表
		public void UpdateNewTable(string language, string strTableId, string tableCategoryId, string strReports)
		{
			// 修改该表所在的报表状态
			if (strReports.Trim() != "")
			{
				ReportDB.UpdateReportIssuedState(strReports);
			}

			Guid tableId = new Guid(strTableId);

			string xmlDbStr = ReportDB.GetDbXml(language);

			XmlDocument xmlDbDoc = new XmlDocument();
			xmlDbDoc.LoadXml(xmlDbStr);

			XmlNode xmlDbGroup = DictRptUtils.GetDbXmlGroupNode(xmlDbDoc, tableCategoryId);
			XmlNodeList tableXmlNodeList = xmlDbGroup.SelectNodes("TABLE");
			XmlNodeList XmlNodeList = xmlDbGroup.SelectNodes("TABLE/TABLE_NAME");

			DataTable tableData = ReportDB.GetTableInfo(tableId);

			int subSystemId = DictRptUtils.GetSubSystemId(tableCategoryId);

			// Rows[0] assumes GetTableInfo found the table; an unknown id throws here. RemoveTable
			// and RemoveField check for that and return quietly instead.
			string sysTableName = tableData.Rows[0]["sys_table_name"].ToString();
			string tableName = tableData.Rows[0]["Name"].ToString();
			string tableChtName = tableData.Rows[0]["Name_CHT"].ToString();
			string tableEnName = tableData.Rows[0]["Name_En"].ToString();

			ReportDB.CreateNewTable2K3(subSystemId, tableId, sysTableName, tableName, tableChtName, tableEnName);

			bool existsTable = false;
			// LastChild is only a placeholder; refTableNode is used only when a matching
			// TABLE_NAME is found.
			XmlNode refTableNode = xmlDbGroup.LastChild;

			for (int i = 0; i < XmlNodeList.Count; i++)
			{
				// TABLE and TABLE/TABLE_NAME are selected separately and matched by index i. This
				// relies on every TABLE in the group having exactly one TABLE_NAME child.
				// Otherwise the two lists drift apart and the wrong node gets replaced.
				if (XmlNodeList[i].InnerText == tableData.Rows[0]["sys_table_name"].ToString())
				{
					existsTable = true;
					refTableNode = tableXmlNodeList[i];
					break;
				}
			}

			DataTable tableInfoTable = ReportDB.GetTableInfo();
			DataTable fieldInfoTable = ReportDB.GetFieldInfo();

			// MappingTableNode returns null when the table id is not in the freshly read table
			// info. AppendChild and OuterXml below would then fail, so the table must already
			// exist in the table info before this call.
			XmlNode tableNode = MappingTableNode(language, new Guid(tableCategoryId), tableId, tableInfoTable,
					fieldInfoTable, xmlDbDoc);

			// When the table already exists, the new node is inserted after the old one before the
			// old one is removed, so it keeps the same position in the group. A missing table is
			// appended at the end.
			if (existsTable)
			{
				xmlDbGroup.InsertAfter(tableNode, refTableNode);
				xmlDbGroup.RemoveChild(refTableNode);
			}
			else
			{
				xmlDbGroup.AppendChild(tableNode);
			}

			// The per-table copy is stored first, flag 1, and then the whole group document is
			// saved. Both copies hold the same node.
			ReportDB.UpdateTableHrdbXml(language, tableNode.OuterXml, tableId, 1);

			ReportDB.UpdateHrdbXml(language, xmlDbDoc.OuterXml);
			ReportDB.SetXmlChanged();

			xmlDbStr = null;
			tableXmlNodeList = null;
			XmlNodeList = null;
			tableData = null;
			xmlDbGroup = null;
			tableNode = null;
			xmlDbDoc = null;

			// Clearing DbSetting here means later calls that need it must load it again, so this
			// call has to stay last in the method.
			HRMSRuntime.DbSetting = null;
			GC.Collect();
		}
		#endregion ***************创建新表************

		#region 更改表名

		/// <summary>
		/// 调用修改表名
		/// </summary>
		/// <param name="language"></param>
		/// <param name="strTableId"></param>
		/// <param name="tableNewName"></param>
		/// <param name="tableCategoryId"></param>
		/// <param name="strReports"></param>
		public void UpdateTableName(string language, string strTableId, string tableNewName,
				string tableCategoryId, string strReports)
		{
			// 修改该表所在的报表状态
			if (strReports.Trim() != "")
			{
				ReportDB.UpdateReportIssuedState(strReports);
			}

			Guid tableId = new Guid(strTableId);

			string xmlDbStr = ReportDB.GetDbXml(language);

			XmlDocument xmlDbDoc = new XmlDocument();
			xmlDbDoc.LoadXml(xmlDbStr);

			XmlNode xmlDbGroup = DictRptUtils.GetDbXmlGroupNode(xmlDbDoc, tableCategoryId);

			XmlNodeList nameList = xmlDbGroup.SelectNodes("TABLE/NAME");
			XmlNodeList noteList = xmlDbGroup.SelectNodes("TABLE/NOTE");
			XmlNodeList tableNameList = xmlDbGroup.SelectNodes("TABLE/TABLE_NAME");

			DataTable tableData = ReportDB.GetTableInfo(tableId);

			string sysTableName = tableData.Rows[0]["sys_table_name"].ToString();

			int subSytemId = DictRptUtils.GetSubSystemId(tableCategoryId);

			ReportDB.ModifyTableName2K3(language, subSytemId, sysTableName, tableNewName);

			// NAME, NOTE and TABLE_NAME lists are indexed together, which assumes each TABLE has
			// one of each. NOTE is kept equal to NAME.
			for (int i = 0; i < tableNameList.Count; i++)
			{
				if (tableNameList[i].InnerText == tableData.Rows[0]["sys_table_name"].ToString())
				{
					nameList[i].InnerText = tableNewName;
					noteList[i].InnerText = tableNewName;
					break;
				}
			}

			ReportDB.UpdateHrdbXml(language, xmlDbDoc.OuterXml);

			ReportDB.SetXmlChanged();
		}

		#endregion ***************更改表名************

		#region 删除表

		/// <summary>
		/// 需要在系统管理中删除该表
		/// </summary>
		/// <param name="language"></param>
		/// <param name="strTableId"></param>
		/// <param name="tableCategoryId"></param>
		/// <param name="strReports"></param>
		public void RemoveTable(string language, string strTableId, string tableCategoryId, string strReports)
		{
			// 修改该表所在的报表状态
			if (strReports.Trim() != "")
			{
				ReportDB.UpdateReportIssuedState(strReports);
			}

			Guid tableId = new Guid(strTableId);

			string xmlDbStr = ReportDB.GetDbXml(language);

			XmlDocument xmlDbDoc = new XmlDocument();
			xmlDbDoc.LoadXml(xmlDbStr);

			XmlNode xmlDbGroup = DictRptUtils.GetDbXmlGroupNode(xmlDbDoc, tableCategoryId);
			XmlNodeList tableXmlList = xmlDbGroup.SelectNodes("TABLE");
			XmlNodeList tableNameList = xmlDbGroup.SelectNodes("TABLE/TABLE_NAME");

			DataTable tableData = ReportDB.GetTableInfo(tableId);

			// When the table is already gone from table info, the method returns before touching
			// the XML. The report state change above has already been made.
			if (tableData.Rows.Count <= 0)
			{
				return;
			}

			string sysTableName = tableData.Rows[0]["sys_table_name"].ToString();

			int subSytemId = DictRptUtils.GetSubSystemId(tableCategoryId);

			ReportDB.DeleteTable(subSytemId, sysTableName);

			// The XML group is edited only after the database delete. If that delete throws, the
			// stored XML is left unchanged.
			for (int i = 0; i < tableNameList.Count; i++)
			{
				if (tableNameList[i].InnerText == tableData.Rows[0]["sys_table_name"].ToString())
				{
					xmlDbGroup.RemoveChild(tableXmlList[i]);
					break;
				}
			}

			ReportDB.UpdateHrdbXml(language, xmlDbDoc.OuterXml);

			ReportDB.SetXmlChanged();
		}

		#endregion ***************删除表************

		#region 创建新栏位——需要在系统管理数据库同步实现对应的DB表
		public void UpdateNewField(string language, string strTableId, string strFieldId,
			string fieldName, string fieldChtName, string fieldEnName, string fieldSysName,
			string fieldDataType, string tableCategoryId, object refShowFieldId, string strReports)
		{
			if (strReports.Trim() != "")
			{
				ReportDB.UpdateReportIssuedState(strReports);
			}

			#region 读取当前数据库信息
			string xmlDbStr = ReportDB.GetDbXml(language);

			XmlDocument xmlDbDoc = new XmlDocument();
			xmlDbDoc.LoadXml(xmlDbStr);

			XmlNode xmlDbGroup = DictRptUtils.GetDbXmlGroupNode(xmlDbDoc, tableCategoryId);

			XmlNodeList tableXmlList = xmlDbGroup.SelectNodes("TABLE");
			XmlNodeList tableNameList = xmlDbGroup.SelectNodes("TABLE/TABLE_NAME");

			Guid tableId = new Guid(strTableId);
			Guid fieldId = new Guid(strFieldId);

			DataTable tableData = ReportDB.GetTableInfo(tableId);

			string dataType = DictRptUtils.GetDataType(fieldDataType);

			string sysTableName = tableData.Rows[0]["sys_table_name"].ToString();

			int subSytemId = DictRptUtils.GetSubSystemId(tableCategoryId);

			ReportDB.CreateNewField2K3(subSytemId, sysTableName, fieldSysName,
					dataType, fieldName, fieldChtName, fieldEnName);

			for (int i = 0; i < tableNameList.Count; i++)
			{
				if (tableNameList[i].InnerText == tableData.Rows[0]["sys_table_name"].ToString())
				{
					// 读出所有字段
					DataTable allFieldInfoTable = ReportDB.GetFieldInfo();

					// 将新字段添加到XMl文件中
					XmlNode fieldNode = MappingFieldNode(language, xmlDbDoc, fieldId, allFieldInfoTable,
						FieldReplaceMode.Override);

					// A null node means the new field id is not in the field info, so the table is
					// left without it and the XML is still saved.
					if (fieldNode != null)
					{
						tableXmlList[i].AppendChild(fieldNode);
					}
					break;
				}
			}

			ReportDB.UpdateHrdbXml(language, xmlDbDoc.OuterXml);

			ReportDB.SetXmlChanged();
			#endregion 读取当前数据库信息

			xmlDbDoc = null;
		}

		#endregion ***************创建新栏位************

		#region 删除栏位

		/// <summary>
		/// 需要在系统管理中删除该栏位
		/// </summary>
		public void RemoveField(string language, string strTableId, string fieldSysName,
			string tableCategoryId, string strReports)
		{
			// 修改该表所在的报表状态
			if (strReports.Trim() != "")
			{
				ReportDB.UpdateReportIssuedState(strReports);
			}

			Guid tableId = new Guid(strTableId);

			string xmlDbStr = ReportDB.GetDbXml(language);

			XmlDocument xmlDbDoc = new XmlDocument();
			xmlDbDoc.LoadXml(xmlDbStr);

			XmlNode xmlDbGroup = DictRptUtils.GetDbXmlGroupNode(xmlDbDoc, tableCategoryId);
			// A missing group means the stored XML predates this category. The user is told to run
			// the report data sync, which rebuilds the XML through Upgrade.
			if (xmlDbGroup == null)
			{
				throw new Exception(HRResource.GetResource("请在系统参数中进行报表数据同步操作!", "009018053972"));
			}
			XmlNodeList tableXmlList = xmlDbGroup.SelectNodes("TABLE");
			XmlNodeList tableNameList = xmlDbGroup.SelectNodes("TABLE/TABLE_NAME");

			DataTable tableData = ReportDB.GetTableInfo(tableId);

			if (tableData.Rows.Count <= 0)
			{
				return;
			}

			string sysTableName = tableData.Rows[0]["sys_table_name"].ToString();

			int subSytemId = DictRptUtils.GetSubSystemId(tableCategoryId);

			int fTableId = ReportDB.GetFTableId(subSytemId, sysTableName);

			ReportDB.RemoveField2K3(fTableId, fieldSysName);

			for (int i = 0; i < tableNameList.Count; i++)
			{
				if (tableNameList[i].InnerText == tableData.Rows[0]["sys_table_name"].ToString())
				{
					XmlNodeList fieldXmlList = tableXmlList[i].SelectNodes("FIELD");
					XmlNodeList fieldNameList = tableXmlList[i].SelectNodes("FIELD/FIELD_NAME");
					// Fields are matched by system name within the matched table only, and only
					// the first match is removed.
					for (int j = 0; j < fieldNameList.Count; j++)
					{
						if (fieldNameList[j].InnerText == fieldSysName)
						{
							tableXmlList[i].RemoveChild(fieldXmlList[j]);
							break;
						}
					}
					break;
				}
			}

			ReportDB.UpdateHrdbXml(language, xmlDbDoc.OuterXml);

			ReportDB.SetXmlChanged();
		}

		#endregion ***************删除栏位************

		#region 更改数据字典栏位信息
		/// <summary>
		/// 更新到XML文件中
		/// 更新到栏位表中
		/// </summary>
		public void UpdateField(string language, string strTableId, string fieldName, string fieldSysName,
				string fieldDataType, string tableCategoryId, string strReports)
		{
			// 修改该表所在的报表状态
			if (strReports.Trim() != "")
			{
				ReportDB.UpdateReportIssuedState(strReports);
			}

			Guid tableId = new Guid(strTableId);

			string xmlDbStr = ReportDB.GetDbXml(language);

			XmlDocument xmlDbDoc = new XmlDocument();
			xmlDbDoc.LoadXml(xmlDbStr);

			XmlNode xmlDbGroup = DictRptUtils.GetDbXmlGroupNode(xmlDbDoc, tableCategoryId);
			XmlNodeList tableXmlList = xmlDbGroup.SelectNodes("TABLE");
			XmlNodeList tableNameList = xmlDbGroup.SelectNodes("TABLE/TABLE_NAME");

			DataTable tableData = ReportDB.GetTableInfo(tableId);

			string dataType = DictRptUtils.GetDataType(fieldDataType.ToString());

			string sysTableName = tableData.Rows[0]["sys_table_name"].ToString();

			int subSytemId = DictRptUtils.GetSubSystemId(tableCategoryId);

			int fTableId = ReportDB.GetFTableId(subSytemId, sysTableName);

			ReportDB.ModifyField2K3(language, fTableId, fieldSysName, dataType, fieldName);

			for (int i = 0; i < tableNameList.Count; i++)
			{
				if (tableNameList[i].InnerText == tableData.Rows[0]["sys_table_name"].ToString())
				{
					XmlNodeList nameList = tableXmlList[i].SelectNodes("FIELD/NAME");
					XmlNodeList noteList = tableXmlList[i].SelectNodes("FIELD/NOTE");
					XmlNodeList fieldNameList = tableXmlList[i].SelectNodes("FIELD/FIELD_NAME");
					XmlNodeList dataTypeList = tableXmlList[i].SelectNodes("FIELD/DATA_TYPE");
					// NAME, NOTE, FIELD_NAME and DATA_TYPE lists are indexed by j together, which
					// relies on the fixed five-child FIELD layout from MappingFieldNode.
					for (int j = 0; j < fieldNameList.Count; j++)
					{
						if (fieldNameList[j].InnerText == fieldSysName)
						{
							nameList[j].InnerText = fieldName;
							noteList[j].InnerText = fieldName;
							dataTypeList[j].InnerText = dataType;
							break;
						}
					}
					break;
				}
			}

			ReportDB.UpdateHrdbXml(language, xmlDbDoc.OuterXml);

			ReportDB.SetXmlChanged();
		}
		#endregion 更改数据字典栏位信息
		#endregion ********************实时业务的处理****************************

		#region 创建已存在的表到BASE中
		/// <summary>
		/// 创建已存在的表到BASE中
		/// </summary>
		/// <param name="language"></param>
		/// <param name="tableCategoryId"></param>
		/// <param name="strTableId"></param>
		/// <param name="tableSysName"></param>
		/// <param name="tableName"></param>
		/// <param name="tableChtName"></param>
		/// <param name="tableEnName"></param>
		public void CreateExistTableToBase(string language, string tableCategoryId, string strTableId,
			string tableSysName, string tableName, string tableChtName, string tableEnName)
		{
			Guid tableId = new Guid(strTableId);

			int categoryId = DictRptUtils.GetSubSystemId(tableCategoryId);

			ReportDB.SaveTable2K3(categoryId, tableId, tableSysName, tableName, tableChtName, tableEnName);
		}
		#endregion 创建已存在的表到BASE中

		#region 字典报表升级程序
		/// <summary>
		/// 字典报表升级程序
		/// </summary>
		/// <param name="language"></param>
		/// <param name="type">0:未同步到数据库 1:已同步到数据库</param>
		[AutoComplete(true), SecurityRole("Administrator")]
		public void Upgrade(string language, int type)
		{
			XmlDocument xmlDbDoc = new XmlDocument();

			// 已经修改的表需要更新到TableXml中
			if (type != 1)
			{
				DataTable tableChangedDataTable = ReportDB.HaTableChanged();

				DataTable tableInfoTable = ReportDB.GetTableInfo();
				DataTable fieldInfoTable = ReportDB.GetFieldInfo();

				if (tableChangedDataTable.Rows.Count > 0)
				{
					for (int index = 0; index < tableChangedDataTable.Rows.Count; index++)
					{
						Guid tableId = new Guid(tableChangedDataTable.Rows[index]["FTableID"].ToString());
						Guid categoryId = Guid.Empty;

						// A changed table with no row in table info is skipped; its stored XML
						// stays as it was.
						DataRow[] tableRowArr = tableInfoTable.Select(" ID='" + tableId.ToString() + "'");
						if (tableRowArr.Length > 0)
						{
							categoryId = new Guid(tableRowArr[0]["CategoryID"].ToString());

							XmlNode tableNode = MappingTableNode(language, categoryId, tableId, tableInfoTable,
									fieldInfoTable, xmlDbDoc);

							if (tableNode != null)
							{
								ReportDB.UpdateTableHrdbXml(language, tableNode.OuterXml, tableId, 0);
							}
						}

					}
				}
			}
			// 更新最后的XML文件
			DateTime dtCurrent = DateTime.Now;
			// The same timestamp goes to FMakeXmlTime and into the new document, so the two agree.
			XmlDateTime = dtCurrent;
			XmlUpgrade(language, dtCurrent, type);
		}
		#endregion 字典报表升级程序

		#region XML程序升级
		/// <summary>
		/// XML程序升级
		/// </summary>
		public void XmlUpgrade(string language, DateTime updatetime, int type)
		{
			XmlDocument xmlDbDoc = new XmlDocument();
			xmlDbDoc = DictRptUtils.GetHrdbXmlGroups(language, updatetime);

			DataTable groupInfoTable = ReportDB.GetGroupsInfo();

			// 读出所有表
			DataTable tableInfoTable = ReportDB.GetTableInfo();
			// 读出所有字段
			DataTable fieldInfoTable = ReportDB.GetFieldInfo();

			//转换为XML节点
			XmlNode xmlroot = xmlDbDoc.SelectSingleNode("//DATABASE");
			for (int index = 0; index < groupInfoTable.Rows.Count; index++)
			{
				Guid groupId = new Guid(groupInfoTable.Rows[index]["ID"].ToString());

				XmlNode groupXmlNode = MappingGroupNode(language, groupId, groupInfoTable, tableInfoTable,
						fieldInfoTable, xmlDbDoc, type);

				xmlroot.AppendChild(groupXmlNode);
			}

			ReportDB.UpdateHrdbXml(language, xmlDbDoc.OuterXml);
		}

		/// <summary>
		/// 根据表格分类标识生成单个分组节点
		/// </summary>
		private XmlNode MappingGroupNode(string language, Guid groupid, DataTable groupdt, DataTable tabledt,
				DataTable fielddt, XmlDocument xmlDbDoc, int type)
		{
			string nameStr = "";
			// The national personnel code group uses fixed names. Every other group must have a
			// row in groupdt, or groupRowArr[0] throws.
			DataRow[] groupRowArr = groupdt.Select("ID='" + groupid.ToString() + "'");
			if (groupid == new Guid("3DE32DA9-B832-458B-9EC4-C4CC5D13B084"))// 人事代码
			{
				switch (language.ToLower())
				{
					case "zh-cht":
						nameStr = "國家人事代碼";
						break;
					case "en":
						nameStr = "National Personnel Code";
						break;
					default:
						nameStr = "国家人事代码";
						break;
				}
			}
			else
			{
				switch (language.ToLower())
				{
					case "zh-cht":
						nameStr = groupRowArr[0]["Name_CHT"].ToString();
						break;
					case "en":
						nameStr = groupRowArr[0]["Name_EN"].ToString();
						break;
					default:
						nameStr = groupRowArr[0]["Name"].ToString();
						break;
				}
			}

			XmlElement groupNode = xmlDbDoc.CreateElement("GROUP");

			XmlElement groupidNode = xmlDbDoc.CreateElement("ID");
			groupidNode.InnerText = groupid.ToString();

			XmlElement groupNameNode = xmlDbDoc.CreateElement("NAME");
			groupNameNode.InnerText = nameStr;

			XmlElement groupNoteNode = xmlDbDoc.CreateElement("NOTE");
			groupNoteNode.InnerText = nameStr;

			groupNode.AppendChild(groupidNode);
			groupNode.AppendChild(groupNameNode);
			groupNode.AppendChild(groupNoteNode);

			foreach (DataRow tableRow in tabledt.Select("CategoryID='" + groupid.ToString() + "'"))
			{
				Guid tableId = new Guid(tableRow["ID"].ToString());
				// Type 1 rebuilds each table from the live table and field info and stores it
				// again. Other types reuse the stored per-table XML.
				if (type == 1)
				{
					XmlNode tableNode = MappingTableNode(language, groupid, tableId, tabledt,
						fielddt, xmlDbDoc);
					groupNode.AppendChild(tableNode);

					ReportDB.UpdateTableHrdbXml(language, tableNode.OuterXml, tableId, 0);
				}
				else
				{
					XmlElement tableNode = xmlDbDoc.CreateElement("TABLE");

					string tableXml = GetHrdbTableXml(language, tableId);
					if (tableXml != null && tableXml != "")
					{
						// The stored text is a whole TABLE element. Stripping the outer tags and
						// placing the rest in a new TABLE avoids nesting TABLE inside TABLE. A
						// table with no stored XML is left out of the group.
						tableNode.InnerXml = tableXml.Replace("<TABLE>", "").Replace("</TABLE>", "");
						groupNode.AppendChild(tableNode);
					}
				}
			}
			groupRowArr = null;
			return groupNode;
		}

		/// <summary>
		/// 根据表标识生成单个表节点
		/// </summary>
		private XmlNode MappingTableNode(string language, Guid groupid, Guid tableid, DataTable tabledt,
				DataTable fielddt, XmlDocument xmlDbDoc)
		{
			string nameStr = "";

			DataRow[] tableRowArr = tabledt.Select("ID='" + tableid.ToString() + "'");
			if (tableRowArr.Length <= 0)
			{
				return null;
			}

			XmlElement tableNode = xmlDbDoc.CreateElement("TABLE");

			XmlElement tableNameNode = xmlDbDoc.CreateElement("NAME");
			XmlElement tableNoteNode = xmlDbDoc.CreateElement("NOTE");
			XmlElement tableSysNameNode = xmlDbDoc.CreateElement("TABLE_NAME");

			switch (language.ToLower())
			{
				case "zh-cht":
					nameStr = tableRowArr[0]["Name_CHT"].ToString();
					break;
				case "en":
					nameStr = tableRowArr[0]["Name_EN"].ToString();
					break;
				default:
					nameStr = tableRowArr[0]["Name"].ToString();
					break;
			}

			tableSysNameNode.InnerText = tableRowArr[0]["sys_table_name"].ToString();
			tableNameNode.InnerText = nameStr;
			tableNoteNode.InnerText = nameStr;

			tableNode.AppendChild(tableNameNode);
			tableNode.AppendChild(tableNoteNode);
			tableNode.AppendChild(tableSysNameNode);

			// Fields are filtered by both category and table, so a field filed under another
			// category is not included.
			foreach (DataRow fieldRow in
				fielddt.Select("CategoryID='" + groupid.ToString() + "' AND TableID='" + tableid.ToString() + "'"))
			{
				Guid fieldId = new Guid(fieldRow["ID"].ToString());

				XmlNode fieldNode = MappingFieldNode(language, xmlDbDoc, fieldId, fielddt,
						FieldReplaceMode.Override);
				// MappingFieldNode can return null only for an id missing from fielddt. Ids here
				// come from fielddt itself, so the node is always present.
				tableNode.AppendChild(fieldNode);
				fieldNode = null;
			}

			tableRowArr = null;
			return tableNode;
		}
		#endregion XML程序升级

		#region 获取引用及已发布报表
		/// <summary>
		/// 获取引用及已发布报表
		/// </summary>
		/// <param name="strTableId"></param>
		/// <returns></returns>
		public string GetRefAndIssuedReport(string language, string strTableId)
		{
			Guid tableId = new Guid(strTableId);
			string tableSysName = ReportDB.GetTableSysName(tableId).Trim();
			string strResult = "";

			string strSQL = @"
						SELECT ID,Name,Contents
							FROM HRMS_WebReport
						WHERE IsIssued = '1'
					";

			DataTable dtIssuedReport;
			DbUtils.RunSelectCommand(strSQL, out dtIssuedReport);

			for (int index = 0; index < dtIssuedReport.Rows.Count; index++)
			{
				XmlDocument doc = new XmlDocument();
				// A table may appear in one report many times, and each match adds the report name
				// again, so names can repeat in the comma list.
				doc.LoadXml((string)dtIssuedReport.Rows[index]["Contents"]);
				XmlNodeList nodeList = doc.SelectNodes("//DATABASE/GROUP/TABLE/TABLE_NAME");

				for (int i = 0; i < nodeList.Count; i++)
				{
					if (nodeList[i].InnerText.Trim() == tableSysName)
					{
						if (strResult != "")
						{
							strResult += ",";
						}
						strResult += dtIssuedReport.Rows[index]["Name"].ToString();
					}
				}
			}

			return strResult;
		}
		#endregion 获取引用及已发布报表

		#region 根据栏位参数生成节点
		/// <summary>
		/// Builds one FIELD element with NAME, NOTE, FIELD_NAME, DATA_TYPE and REF_NAME in that
		/// order. The update methods look up FIELD/NAME, FIELD/NOTE and FIELD/DATA_TYPE by the same
		/// index as FIELD/FIELD_NAME, so every field node must carry all five children. Returns
		/// null when the id is not in fielddt.
		/// </summary>
		private XmlNode MappingFieldNode(string language, XmlDocument xmlDbDoc, Guid fieldid, DataTable fielddt, FieldReplaceMode mode)
		{
			string nameStr = "";
			DataRow[] fieldDataRowArr = fielddt.Select("ID='" + fieldid.ToString() + "'");

			if (fieldDataRowArr.Length <= 0)
			{
				return null;
			}

			XmlElement fieldNode = xmlDbDoc.CreateElement("FIELD");

			XmlElement nameNode, noteNode, fieldNameNode, dataTypeNode, refNameNode;

			switch (language.ToLower())
			{
				case "zh-cht":
					nameStr = fieldDataRowArr[0]["Name_CHT"].ToString();
					break;
				case "en":
					nameStr = fieldDataRowArr[0]["Name_EN"].ToString();
					break;
				default:
					nameStr = fieldDataRowArr[0]["Name"].ToString();
					break;
			}

			// DataType is lowercased before mapping, so the check against "uniqueidentifier" below
			// compares the mapped name.
			string dataType = DictRptUtils.GetDataType(fieldDataRowArr[0]["DataType"].ToString().ToLower());

			nameNode = xmlDbDoc.CreateElement("NAME");
			nameNode.InnerText = nameStr;
			noteNode = xmlDbDoc.CreateElement("NOTE");
			noteNode.InnerText = nameStr;
			fieldNameNode = xmlDbDoc.CreateElement("FIELD_NAME");
			fieldNameNode.InnerText = fieldDataRowArr[0]["FieldName"].ToString();
			dataTypeNode = xmlDbDoc.CreateElement("DATA_TYPE");
			dataTypeNode.InnerText = dataType;
			refNameNode = xmlDbDoc.CreateElement("REF_NAME");

			string refFieldId = fieldDataRowArr[0]["RefFieldID"].ToString();
			string refFieldName = fieldDataRowArr[0]["RefFieldName"].ToString();

			// A reference needs both an id and a name; if either is blank REF_NAME stays empty and
			// the field is treated as unreferenced.
			if (refFieldId == "" || refFieldName == "")
			{
				refNameNode.InnerText = "";
			}
			else
			{
				string refTableName = fieldDataRowArr[0]["RefTableName"].ToString();
				string refBusinessType = fieldDataRowArr[0]["FBusinessTypeID"].ToString();

				// REF_NAME is a dot-joined path. With no business type it is
				// table.idField.nameField, for example "T.FID.FName"; a public code reference adds
				// the business type as a fourth part, and a uniqueidentifier reference adds
				// ".NoFilter".
				if (refBusinessType == "")
				{
					refNameNode.InnerText = refTableName + "." + refFieldId + "." + refFieldName;
				}
				else if (refTableName.ToUpper() == "HR_BASE_PUBLICCODE")
				{
					// This branch is reached only when refBusinessType is non-empty, so the else
					// that follows never runs.
					if (refBusinessType != "")
					{
						refNameNode.InnerText = refTableName + "." + refFieldId + "." + refFieldName + "."
								+ refBusinessType;
					}
					else
					{
						refNameNode.InnerText = "";
					}
				}
				else if (dataType == "uniqueidentifier")
				{
					refNameNode.InnerText = refTableName + "." + refFieldId + "." + refFieldName + ".NoFilter";
				}
				else
				{
					// A reference with a business type is kept only for HR_BASE_PUBLICCODE or
					// uniqueidentifier fields; any other combination gets an empty REF_NAME.
					refNameNode.InnerText = "";
				}
			}

			fieldNode.AppendChild(nameNode);
			fieldNode.AppendChild(noteNode);
			fieldNode.AppendChild(fieldNameNode);
			fieldNode.AppendChild(dataTypeNode);
			fieldNode.AppendChild(refNameNode);

			return fieldNode;
		}
		#endregion 根据栏位参数生成节点

		#region 获取人事代码类别与组织
		#region 获取人事类别表中显示于报表的记录
		/// <summary>
		/// 获取人事类别表中显示于报表的记录
		/// </summary>
		/// <returns></returns>
		public string[] GetDeptComCodeForReport(string language)
		{
			// The two category ids are passed as a ready-quoted SQL list.
			DataTable codeInfoTable = ReportDB.GetCodeForReport(language,
					"'1587C51C-C733-44B5-ACB6-0EC851AD0F4E','A35BBB89-98DC-4ED8-AF53-69AAD0F15F6D'");
			// One entry per returned row, taken from the first column; an empty result gives an
			// empty array.
			string[] deptAndComCodeArr = new string[codeInfoTable.Rows.Count];

			for (int index = 0; index < codeInfoTable.Rows.Count; index++)
			{
				deptAndComCodeArr[index] = codeInfoTable.Rows[index][0].ToString();
			}

			return deptAndComCodeArr;
		}
		#endregion 获取人事类别表中显示于报表的记录
		#endregion 获取人事代码类别与组织
	}
}
