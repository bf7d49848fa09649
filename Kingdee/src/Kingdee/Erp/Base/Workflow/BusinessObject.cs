using System.Collections.Specialized;
using System.Data;
using System.EnterpriseServices;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// 工作流业务对象（t_wf_BusinessObject）：编码、名称、别名、对应的表、程序集与类名；
	/// 读写经 BusinessObjectInfo、BusinessObjectUpdate。事务参数不用（每条语句各自提交）。
	/// </summary>
	public class BusinessObject
	{
		public BusinessObject()
		{
		}

		/// <summary>
		/// 按ID读出业务对象；不存在时 ID 为 null
		/// </summary>
		public BusinessObject(KDConnectionInfo connInfo, string id)
		{
			DataTable dt = BusinessObjectInfo.GetBusinessObject(connInfo, id);
			if (dt == null || dt.Rows.Count == 0)
			{
				return;
			}
			DataRow row = dt.Rows[0];
			this.ID = row["FID"].ToString();
			this.Code = row["FNumber"].ToString();
			this.Name = row["FName"].ToString();
			this.Alias = row["FAlias"].ToString();
			this.BusinessTypeID = row["FBusinessTypeID"].ToString();
			this.Table = row["FRelativeTable"].ToString();
			this.AssemblyName = row["FAssemblyName"].ToString();
			this.ClassName = row["FFullClassName"].ToString();
		}

		public string ID { get; set; }
		public string Code { get; set; }
		public string Name { get; set; }
		public string Alias { get; set; }
		public string BusinessTypeID { get; set; }
		/// <summary>
		/// 业务对象对应的表
		/// </summary>
		public string Table { get; set; }
		public string AssemblyName { get; set; }
		public string ClassName { get; set; }

		private ListDictionary ToList()
		{
			ListDictionary list = new ListDictionary();
			list.Add("Id", this.ID);
			list.Add("Code", this.Code);
			list.Add("Name", this.Name);
			list.Add("Alias", this.Alias);
			list.Add("BusinessTypeID", this.BusinessTypeID);
			list.Add("Table", this.Table);
			list.Add("AssemblyName", this.AssemblyName);
			list.Add("ClassName", this.ClassName);
			return list;
		}

		public void Add(KDConnectionInfo connInfo, ITransaction transaction)
		{
			new BusinessObjectUpdate().Add(connInfo, ToList());
		}

		public void Update(KDConnectionInfo connInfo, ITransaction transaction)
		{
			new BusinessObjectUpdate().Update(connInfo, ToList());
		}

		public static void Delete(KDConnectionInfo connInfo, string id, ITransaction transaction)
		{
			new BusinessObjectUpdate().Delete(connInfo, id);
		}

		/// <summary>
		/// 某业务类型的业务对象
		/// </summary>
		public static DataTable GetList(KDConnectionInfo connInfo, string businessTypeId)
		{
			return BusinessObjectInfo.GetList(connInfo, businessTypeId);
		}
	}
}
