using System.Reflection;
using Kingdee.ERP.Web.UI.WebControls;

namespace Kingdee.HR.Base
{
	/// <summary>
	/// HR 页面基类：KD 控件（下拉列表、页签、按钮）的词条
	/// </summary>
	public partial class KDBasePage
	{
		/// <summary>
		/// 以“文本1|文本2|…”和“值1|值2|…”填充下拉列表
		/// </summary>
		public void InitKDDropDownList(KDDropDownList ddl, string text, string value)
		{
			ddl.Items.Clear();
			string[] ddlTextArr = text.Split('|');
			string[] ddlValueArr = value.Split('|');
			for (int j = 0; j <= ddlTextArr.GetUpperBound(0); j++)
			{
				ddl.Items.Add(ddlTextArr[j], ddlValueArr[j]);
			}
		}

		/// <summary>
		/// 以“页签1|页签2|…”设置页签的文本（页签与分隔项相间，页签在奇数位置）
		/// </summary>
		public void InitKDTabStrip(KDTabStrip kdTabStrip, string text)
		{
			string[] strValueArr = text.Split('|');
			for (int j = 0; j < strValueArr.Length; j++)
			{
				kdTabStrip.Items[j * 2 + 1].Text = strValueArr[j];
			}
		}

		partial void PrepareKDControl(FieldInfo field, bool bAutoScan)
		{
			if (bAutoScan && field.FieldType.Equals(typeof(KDDropDownList)))
			{
				string ddlText = this.resources[field.Name + "Text"];
				string ddlValue = this.resources[field.Name + "Value"];
				if (ddlText != null && ddlText.Trim() != "")
				{
					InitKDDropDownList((KDDropDownList)FindDeclaredControl(field), ddlText, ddlValue == null ? "" : ddlValue);
				}
			}
			else if (bAutoScan && field.FieldType.Equals(typeof(KDTabStrip)))
			{
				string strValue = this.resources[field.Name];
				if (strValue != null && strValue.Trim() != "")
				{
					InitKDTabStrip((KDTabStrip)FindDeclaredControl(field), strValue);
				}
			}
			else if (field.FieldType.Equals(typeof(KDErpButton)))
			{
				string btnText = this.resources[field.Name];
				if (btnText != null)
				{
					((KDErpButton)FindDeclaredControl(field)).Text = btnText;
				}
			}
		}
	}
}
