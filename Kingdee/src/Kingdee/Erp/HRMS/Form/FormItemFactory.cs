using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Form
{
    /// <summary>
    /// 读取表单项，保存其属性（InputControlEdit）：各环节的查看、填写权限，必填，输入方式，流程关键数据，数据类型，系统信息引用
    /// </summary>
    public class FormItemFactory
    {
        private static readonly FormItemFactory s_instance = new FormItemFactory();

        internal const string SelectSql = @"SELECT I.Id, I.FormId, I.Type_, I.ParentId, I.Sequence, I.Name, I.DataSourceType, I.AllowNull, I.InputDataType,
                I.KeyDataID, I.InputMode, I.SystemRefType, I.SystemRefObject, I.SystemText, I.SystemTableField, I.RefFlag, L.Text,
                H.TagName, H.Style, H.Disabled, C.Id AS InputId, C.InputType, C.InputValue, C.InputName, T.MaxLength, T.ControlSize
            FROM Frm_FormItems I LEFT JOIN Frm_Literals L ON L.Id = I.Id LEFT JOIN Frm_HtmlControls H ON H.Id = I.Id
            LEFT JOIN Frm_HtmlInputControls C ON C.Id = I.Id LEFT JOIN Frm_HtmlInputTexts T ON T.Id = I.Id ";

        private FormItemFactory()
        {
        }

        public static FormItemFactory Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// 表单的全部表单项，按 Sequence 排列
        /// </summary>
        public FormItemCollection GetFormItems(Form form)
        {
            DataTable dt;
            DbUtils.RunSelectCommand(SelectSql + "WHERE I.FormId = ? ORDER BY I.Sequence", out dt, DbUtils.MakeGuidInParam("FormId", form.Id));
            return ToCollection(dt);
        }

        /// <summary>
        /// 表单中某名称的表单项；没有时为 null
        /// </summary>
        public FormItem GetFormItem(Form form, string name)
        {
            DataTable dt;
            DbUtils.RunSelectCommand(SelectSql + "WHERE I.FormId = ? AND I.Name = ?", out dt,
                DbUtils.MakeGuidInParam("FormId", form.Id), DbUtils.MakeNVarCharInParam("Name", name, 50));
            return dt.Rows.Count == 0 ? null : ToItem(dt.Rows[0]);
        }

        internal static FormItemCollection ToCollection(DataTable dt)
        {
            FormItemCollection items = new FormItemCollection();
            foreach (DataRow row in dt.Rows)
            {
                items.Add(ToItem(row));
            }
            return items;
        }

        private static FormItem ToItem(DataRow row)
        {
            return row["InputId"] == DBNull.Value ? new FormItem(row) : new HtmlInputControl(row);
        }

        /// <summary>
        /// 设置由环节参与人填写：各环节（actIDs）可否查看、填写，是否必填，输入方式及引用标志
        /// </summary>
        public void AddActor(FormItem item, Guid[] actIDs, bool[] readStates, bool[] editStates, bool mustInput, int inputMode, int refFlag)
        {
            DbUtils.RunCommand("DELETE FROM Frm_FormItemActivities WHERE FormItemId = ?", DbUtils.MakeGuidInParam("FormItemId", item.Id));
            for (int i = 0; i < actIDs.Length; i++)
            {
                DbUtils.RunCommand("INSERT INTO Frm_FormItemActivities (FormItemId, ActivityId, AllowRead, AllowEdit) VALUES (?, ?, ?, ?)",
                    DbUtils.MakeGuidInParam("FormItemId", item.Id), DbUtils.MakeGuidInParam("ActivityId", actIDs[i]),
                    DbUtils.MakeInt32InParam("AllowRead", readStates[i] ? 1 : 0), DbUtils.MakeInt32InParam("AllowEdit", editStates[i] ? 1 : 0));
            }
            DbUtils.RunCommand("UPDATE Frm_FormItems SET DataSourceType = ?, AllowNull = ?, InputMode = ?, RefFlag = ? WHERE Id = ?",
                DbUtils.MakeInt32InParam("DataSourceType", FormItemValueSource.ActivityParticipant), DbUtils.MakeInt32InParam("AllowNull", mustInput ? 0 : 1),
                DbUtils.MakeInt32InParam("InputMode", inputMode), DbUtils.MakeInt32InParam("RefFlag", refFlag), DbUtils.MakeGuidInParam("Id", item.Id));
            item.AllowNull = !mustInput;
            item.ClearRights();
        }

        /// <summary>
        /// 表单项填入的流程关键数据；Guid.Empty 为不填入
        /// </summary>
        public void SetProcessKeyData(FormItem item, Guid keyDataId)
        {
            DbUtils.RunCommand("UPDATE Frm_FormItems SET KeyDataID = ? WHERE Id = ?",
                DbUtils.MakeGuidInParam("KeyDataID", keyDataId), DbUtils.MakeGuidInParam("Id", item.Id));
        }

        public void SetImputDataType(FormItem item, FormItemImputDataType dataType)
        {
            DbUtils.RunCommand("UPDATE Frm_FormItems SET InputDataType = ? WHERE Id = ?",
                DbUtils.MakeInt32InParam("InputDataType", dataType.Value), DbUtils.MakeGuidInParam("Id", item.Id));
        }

        /// <summary>
        /// 设置为系统信息引用：引用的类型、参照物（Guid.Empty 为流程发起人）及表单项的 SystemText、SystemTableField
        /// </summary>
        public void SetSystemRef(FormItem item, int systemRefType, Guid refObjectId)
        {
            DbUtils.RunCommand("UPDATE Frm_FormItems SET DataSourceType = ?, SystemRefType = ?, SystemRefObject = ?, SystemText = ?, SystemTableField = ? WHERE Id = ?",
                DbUtils.MakeInt32InParam("DataSourceType", FormItemValueSource.SystemRef), DbUtils.MakeInt32InParam("SystemRefType", systemRefType),
                DbUtils.MakeGuidInParam("SystemRefObject", refObjectId), DbUtils.MakeNVarCharInParam("SystemText", item.SystemText, 200),
                DbUtils.MakeNVarCharInParam("SystemTableField", item.SystemTableField, 200), DbUtils.MakeGuidInParam("Id", item.Id));
        }
    }

    /// <summary>
    /// 输入控件的组：表单中 name 相同的输入控件（推断：如同名的一组文本框），其属性一并设置
    /// </summary>
    public class HtmlInputControlFactory
    {
        private static readonly HtmlInputControlFactory s_instance = new HtmlInputControlFactory();

        private HtmlInputControlFactory()
        {
        }

        public static HtmlInputControlFactory Instance
        {
            get { return s_instance; }
        }

        public FormItemCollection GetInputControlGroup(HtmlInputControl control)
        {
            DataTable dt;
            DbUtils.RunSelectCommand(FormItemFactory.SelectSql + "WHERE I.FormId = ? AND C.InputName = ? ORDER BY I.Sequence", out dt,
                DbUtils.MakeGuidInParam("FormId", control.FormId), DbUtils.MakeNVarCharInParam("InputName", control.InputName, 100));
            return FormItemFactory.ToCollection(dt);
        }
    }
}
