using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
	using Service = Kingdee.ERP.HRMS.Human.Service;

	/// <summary>
	/// 把业务的流程数据导入数据字典：建立业务的数据表（HRMS_Tables 登记的一张表，ID 为业务对象即流程实例的ID，
	/// 业务的每个变量一列，作为业务对象的员工型变量一列 EM_ID 存其职员，其余为 F1、F2…），登记为业务的表（HRMS_Services.TableID），
	/// 并作为工作流的业务对象（T_WF_BusinessObject，操作“New”新建申请），如流程升级页为自定义业务所补的那样。列名为推断。
	/// </summary>
	public static class ServiceData2Table
	{
		public static void Load(Service service, ProcessServiceVariant variant, string tableName)
		{
			if (service.Table != null)
			{
				throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("所选择的业务类型已经被导入数据字典！", "009001024593"));
			}
			Table table = Table.CreateTable(tableName);
			DataTable variants = ProcessServiceVariantFactory.Instance.GetProcessServiceVariantList(service.ID);
			int column = 0;
			foreach (DataRow row in variants.Rows)
			{
				DataType type = (DataType)DbUtils.GetInt32Value(row["DataType"], 0);
				string name = DbUtils.GetStringValue(row["Name"]);
				string sysName = DbUtils.GetGuidValue(row["ID"]) == variant.ID ? "EM_ID" : "F" + (++column);
				switch (type)
				{
					case DataType.Int:
						table.CreateField(name, sysName, SqlDbType.Int, 4);
						break;
					case DataType.Decimal:
						table.CreateField(name, sysName, SqlDbType.Decimal, 18);
						break;
					case DataType.Boolean:
						table.CreateField(name, sysName, SqlDbType.Bit, 1);
						break;
					case DataType.DateTime:
						table.CreateField(name, sysName, SqlDbType.DateTime, 8);
						break;
					case DataType.Employee:
					case DataType.Position:
					case DataType.OrganizationalUnit:
					case DataType.BILLKEYAGG:
						table.CreateField(name, sysName, SqlDbType.UniqueIdentifier, 16);
						break;
					default:
						table.CreateField(name, sysName, SqlDbType.NVarChar, 255);
						break;
				}
			}
			DbUtils.RunCommand("UPDATE HRMS_Services SET TableID = ? WHERE ID = ?",
				DbUtils.MakeGuidInParam("TableID", table.ID), DbUtils.MakeGuidInParam("ID", service.ID));
			Guid businessObjectId = Guid.NewGuid();
			DbUtils.RunCommand(@"INSERT INTO T_WF_BusinessObject (FID, FNumber, FName, FAlias, FBusinessTypeID, FRelativeTable, FAssemblyName, FFullClassName, FIsSysData)
				VALUES (?, ?, ?, ?, '083f00f6-8b2c-485c-a01e-cbbf74e807dd', ?, '', '', 0)",
				DbUtils.MakeVarCharInParam("FID", businessObjectId.ToString(), 36), DbUtils.MakeNVarCharInParam("FNumber", tableName, 80),
				DbUtils.MakeNVarCharInParam("FName", tableName, 100), DbUtils.MakeNVarCharInParam("FAlias", tableName, 100),
				DbUtils.MakeVarCharInParam("FRelativeTable", table.ID.ToString(), 100));
			DbUtils.RunCommand(@"INSERT INTO T_WF_Operate (FID, FName, FOperateType, FDescription, FBusinessObjectID, FAlias, FTargetUrl, FBOMethodID, FSequence)
				VALUES (?, 'New', 0, '', ?, ?, '', '00000000-0000-0000-0000-000000000000', 0)",
				DbUtils.MakeVarCharInParam("FID", Guid.NewGuid().ToString(), 36), DbUtils.MakeVarCharInParam("FBusinessObjectID", businessObjectId.ToString(), 36),
				DbUtils.MakeNVarCharInParam("FAlias", Kingdee.ERP.HRMS.Common.HRResource.GetResource("新建申请", "009001024662"), 100));
		}
	}
}
