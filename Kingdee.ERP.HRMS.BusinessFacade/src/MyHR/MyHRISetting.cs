/*
 * Saves an employee's own choice of units and statistic targets, read from one argument string of
 * key/value pairs. SaveMyHRISetting reads the employee ID and the two item counts. It keeps only
 * the units and targets whose selection flag equals "1", then passes them to EmpUnitSetting and
 * afterwards to EmpTargetSetting. It returns an empty string when every step succeeds and the
 * exception message when any step throws.
 */
using System;
using System.Text;
using System.EnterpriseServices;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;

namespace Kingdee.ERP.HRMS.BusinessFacade.MyHR
{
	/// <summary>
	/// 员工的个性化设置
	/// </summary>
	[Transaction(TransactionOption.Required)]
	public class MyHRISetting : MyHRBase
	{
		#region 构造函数
		public MyHRISetting()
		{
		}
		#endregion

		#region 保存个性化设置
		/// <summary>
		/// 保存个性化设置
		/// </summary>
		/// <param name="argStr">参数字符串</param>
		/// <returns>string</returns>
		[AutoComplete]
		public string SaveMyHRISetting(string argStr)
		{
			StringBuilder sb = new StringBuilder();
			try
			{
				// Every value is fetched with GetFromArgStr by key, with a fallback string as the
				// third argument and "=" as the fourth. int.Parse and new Guid throw on malformed
				// text, and the catch turns that into the returned message.
				Guid EM_ID = new Guid(GetFromArgStr("EM_ID", argStr, "00000000-0000-0000-0000-000000000000", "="));
				int UnitCount = int.Parse(GetFromArgStr("UnitCount", argStr, "0", "="));
				int TargetCount = int.Parse(GetFromArgStr("TargetCount", argStr, "0", "="));

				// Sized for the case where every unit is selected, with UnitIndex counting the
				// filled slots. Example: UnitCount 3 with KG1Selected0 and KG1Selected2 set to "1"
				// fills slots 0 and 1 with UnitID0 and UnitID2 and leaves UnitIndex at 2.
				Guid[] tmp_UnitIDs = new Guid[UnitCount];
				Hashtable targetIDs = new Hashtable();
				int UnitIndex = 0;
				for (int i = 0; i < UnitCount; i++)
				{
					if (GetFromArgStr("KG1Selected" + i.ToString(), argStr, "", "=") == "1")
					{
						tmp_UnitIDs[UnitIndex] = new Guid(GetFromArgStr("UnitID" + i.ToString(), argStr, "00000000-0000-0000-0000-000000000000", "="));
						UnitIndex++;
					}
				}

				// Copies only the filled prefix, so the saved array has no unfilled trailing
				// entries; in the example above it has length 2.
				Guid[] UnitIDs = new Guid[UnitIndex];
				for (int i = 0; i < UnitIDs.Length; i++)
				{
                    UnitIDs[i] = tmp_UnitIDs[i];
				}

				for (int i = 0; i < TargetCount; i++)
				{
					if (GetFromArgStr("KG2Selected" + i.ToString(), argStr, "", "=") == "1")
					{
						// Keys are the ID strings and values are the parsed Serial numbers.
						// Hashtable.Add throws on a repeated ID, which stops the save and returns
						// that message.
						targetIDs.Add(GetFromArgStr("ID" + i.ToString(), argStr, "00000000-0000-0000-0000-000000000000", "="), int.Parse(GetFromArgStr("Serial" + i.ToString(), argStr, "0", "=")));
					}
				}

				// Unit settings are saved before target settings, so a failure in the second call
				// happens after the first call has already run.
				EmpUnitSetting.SaveEmpUnitSetting(EM_ID, UnitIDs);
				EmpTargetSetting.SaveEmpTargetSetting(EM_ID, targetIDs);
			}
			catch (Exception ex)
			{
				sb = new StringBuilder(ex.Message);
			}
			return sb.ToString();
		}
		#endregion
	}
}
