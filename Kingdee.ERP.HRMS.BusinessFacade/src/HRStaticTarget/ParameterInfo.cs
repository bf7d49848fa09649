using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	/// 指标的一个参数（HR_TS_ParameterInfo：ID、Target_ID、Code、Name）；方案为它保存参数值（ParameterValue）。
	/// </summary>
	public class ParameterInfo
	{
		private Guid _id;
		private Guid _target_id;
		private string _code;
		private string _name;

		/// <summary>
		/// An unknown ID throws ArgumentNullException.
		/// </summary>
		public ParameterInfo(Guid id)
		{
			DataTable table = ParameterInfoDB.Instance.GetEntityData(id.ToString());
			if (table.Rows.Count == 0)
				throw new ArgumentNullException();
			Initialize(table.Rows[0]);
		}

		public ParameterInfo(DataRow row)
		{
			Initialize(row);
		}

		private void Initialize(DataRow row)
		{
			_id = DbUtils.GetGuidValue(row["ID"]);
			_target_id = DbUtils.GetGuidValue(row["Target_ID"]);
			_code = DbUtils.GetStringValue(row["Code"]);
			_name = DbUtils.GetStringValue(row["Name"]);
		}

		public Guid ID { get { return _id; } }
		public Guid Target_ID { get { return _target_id; } }
		public string Code { get { return _code; } }
		public string Name { get { return _name; } }

		/// <summary>
		/// 指标的全部参数。
		/// </summary>
		public static ArrayList GetParameterByTarget(Guid targetID)
		{
			ArrayList list = new ArrayList();
			foreach (DataRow row in ParameterInfoDB.GetParameterByTarget(targetID).Rows)
				list.Add(new ParameterInfo(row));
			return list;
		}
	}
}
