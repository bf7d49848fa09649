using System.Collections.Specialized;
using System.EnterpriseServices;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// 业务对象的一项操作（T_WF_Operate），经 019 的 OperateUpdate 写入。操作类型：0 人工型，1 自动型（调用 BOMethodId 所指的方法）。
	/// 所给的 COM+ 事务不另登记：替代的 EnterpriseServices 中每条命令各自提交。
	/// </summary>
	public class Operate
	{
		public string ID { get; set; }
		public string Name { get; set; }
		public int OperateType { get; set; }
		public string Url { get; set; }
		public int Sequence { get; set; }
		public string Description { get; set; }
		public string Alias { get; set; }
		public string BizObjId { get; set; }
		public string BOMethodId { get; set; }

		public void Add(KDConnectionInfo connInfo, ITransaction tran)
		{
			new OperateUpdate().Add(connInfo, ToList());
		}

		public void Update(KDConnectionInfo connInfo, ITransaction tran)
		{
			new OperateUpdate().Update(connInfo, ToList());
		}

		public static void Delete(KDConnectionInfo connInfo, string id, ITransaction tran)
		{
			new OperateUpdate().Delete(connInfo, id);
		}

		private ListDictionary ToList()
		{
			ListDictionary list = new ListDictionary();
			list.Add("Id", ID);
			list.Add("Name", Name);
			list.Add("OperateType", OperateType);
			list.Add("Description", Description);
			list.Add("BizObjId", BizObjId);
			list.Add("Alias", Alias);
			list.Add("Url", Url);
			list.Add("MethodId", BOMethodId);
			list.Add("Sequence", Sequence);
			return list;
		}
	}

	/// <summary>
	/// 自动型操作调用的方法（T_WF_Method），经 019 的 MethodUpdate 写入
	/// </summary>
	public class Method
	{
		public string ID { get; set; }
		public string Name { get; set; }
		public int Sequence { get; set; }
		/// <summary>1 静态方法</summary>
		public int IsStatic { get; set; }
		public string Alias { get; set; }
		public string Description { get; set; }

		public void Add(KDConnectionInfo connInfo, ITransaction tran)
		{
			new MethodUpdate().Add(connInfo, ToList());
		}

		public void Update(KDConnectionInfo connInfo, ITransaction tran)
		{
			new MethodUpdate().Update(connInfo, ToList());
		}

		public static void Delete(KDConnectionInfo connInfo, string id, ITransaction tran)
		{
			new MethodUpdate().Delete(connInfo, id);
		}

		private ListDictionary ToList()
		{
			ListDictionary list = new ListDictionary();
			list.Add("Id", ID);
			list.Add("Name", Name);
			list.Add("Alias", Alias);
			list.Add("Description", Description);
			list.Add("Sequence", Sequence);
			list.Add("Static", IsStatic);
			return list;
		}
	}

	/// <summary>
	/// 操作（人工型）或方法（自动型）的参数（T_WF_Parameter，FParentID 为其操作或方法），经 019 的 ParameterUpdate 写入。
	/// 数据类型：0 字符、1 小数、2 整数、3 连接、4 日期、5 布尔；模式：0 输入、1 输出、2 输入输出
	/// </summary>
	public class Parameter
	{
		public string ID { get; set; }
		public string Name { get; set; }
		public string Alias { get; set; }
		public int DataType { get; set; }
		public int Mode { get; set; }
		public string InitialValue { get; set; }
		public int Sequence { get; set; }
		public string ParentId { get; set; }

		public void Add(KDConnectionInfo connInfo, ITransaction tran)
		{
			ListDictionary list = new ListDictionary();
			list.Add("Id", ID);
			list.Add("Name", Name);
			list.Add("Alias", Alias);
			list.Add("DataType", DataType);
			list.Add("Sequence", Sequence);
			list.Add("ParentId", ParentId);
			list.Add("InitValue", InitialValue);
			list.Add("Mode", Mode);
			new ParameterUpdate().Add(connInfo, list);
		}

		/// <summary>
		/// 删除某操作或方法的全部参数
		/// </summary>
		public static void Delete(KDConnectionInfo connInfo, string parentId, ITransaction tran)
		{
			new ParameterUpdate().Delete(connInfo, parentId);
		}
	}
}
