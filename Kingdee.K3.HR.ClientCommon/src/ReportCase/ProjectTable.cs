using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    /// <summary>
    /// 过滤方案的显示列选项卡：可显示的字段各一行，勾选要显示的列。
    /// 方案中的列串为 "来源表,字段,显示名,是否显示,字段类型"，以 ~ 分隔(ParseDataRow 按同一格式解析)。
    /// </summary>
    public class ProjectTable : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly GridControl gridProject = new GridControl();
        private readonly GridView gridView = new GridView();
        private readonly DataTable _projectRows = new DataTable();
        private ProjectDatas _availableProjects = new ProjectDatas();

        public ProjectTable()
        {
            _projectRows.Columns.Add("Checked", typeof(bool));
            _projectRows.Columns.Add("FieldName", typeof(string));
            gridProject.Dock = DockStyle.Fill;
            gridProject.MainView = gridView;
            gridProject.DataSource = _projectRows;
            Controls.Add(gridProject);
        }

        /// <summary>显示列的方案表(设计器置空)</summary>
        public DataTable projectSchemadt { get; set; }

        /// <summary>
        /// 可显示的字段(availableProjects)各一行；方案的列串(strProjects)不空时按它勾选，否则按字段自身的勾选
        /// </summary>
        public void SetGridDataBind(string strProjects, ProjectDatas availableProjects)
        {
            _availableProjects = availableProjects ?? new ProjectDatas();
            _projectRows.Rows.Clear();
            string[] savedProjects = string.IsNullOrEmpty(strProjects) ? new string[0] : strProjects.Split(new char[] { '~' });
            foreach (ProjectData projectData in _availableProjects)
            {
                bool isChecked = projectData.checkedSelect;
                if (savedProjects.Length > 0)
                {
                    isChecked = false;
                    foreach (string savedProject in savedProjects)
                    {
                        string[] parts = savedProject.Split(new char[] { ',' });
                        if (parts.Length > 3 && parts[0] == projectData.sourceTable && parts[1] == projectData.field)
                        {
                            isChecked = parts[3] != "" && Convert.ToBoolean(parts[3]);
                        }
                    }
                }
                _projectRows.Rows.Add(isChecked, projectData.fieldName);
            }
        }

        /// <summary>可显示的字段，勾选状态取自表格</summary>
        public ProjectDatas projectDatas
        {
            get
            {
                for (int i = 0; i < _availableProjects.Count && i < _projectRows.Rows.Count; i++)
                {
                    _availableProjects[i].checkedSelect = _projectRows.Rows[i]["Checked"] != DBNull.Value && (bool)_projectRows.Rows[i]["Checked"];
                }
                return _availableProjects;
            }
        }

        /// <summary>保存到方案的列串</summary>
        public string GetCurProjects()
        {
            StringBuilder projectColumns = new StringBuilder();
            foreach (ProjectData projectData in projectDatas)
            {
                if (projectColumns.Length > 0)
                    projectColumns.Append("~");
                projectColumns.Append(projectData.sourceTable + "," + projectData.field + "," + projectData.fieldName + "," + projectData.checkedSelect + "," + projectData.fieldType);
            }
            return projectColumns.ToString();
        }
    }
}
