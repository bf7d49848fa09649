using System;
using System.Windows.Forms;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.HR.ClientCommon.Public;

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    /// <summary>
    /// 过滤方案的名称对话框：保存(另存)时输入新方案名，修改名称时改名。
    /// 名称不能为空，也不能与当前用户在这些报表(ReportName)下已有的方案重名；改名时在各报表下把 SchemaName 改为新名。
    /// </summary>
    public class QueryName : FrmBase
    {
        private readonly TextBox txtName = new TextBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        public QueryName()
        {
            IsNewName = true;
            ReportName = new string[0];
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(300, 80);
            txtName.SetBounds(12, 12, 276, 20);
            btnOK.SetBounds(132, 44, 75, 23);
            btnOK.Text = ResManager.LoadKDString("确定", "");
            btnCancel.SetBounds(213, 44, 75, 23);
            btnCancel.Text = ResManager.LoadKDString("取消", "");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOK.Click += delegate(object sender, EventArgs e) { Confirm(); };
            Controls.AddRange(new Control[] { txtName, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>新方案(true)或修改名称(false)</summary>
        public bool IsNewName { get; set; }

        /// <summary>方案是否公用(改名时)</summary>
        public bool IsPublic { get; set; }

        /// <summary>方案所属的报表</summary>
        public string[] ReportName { get; set; }

        /// <summary>原方案名(改名时)</summary>
        public string SchemaName
        {
            get { return _schemaName; }
            set { _schemaName = value; txtName.Text = value; }
        }
        private string _schemaName = "";

        /// <summary>输入的方案名</summary>
        public string ReturnValue { get; private set; }

        /// <summary>
        /// 检查并(改名时)保存名称；成功时返回空串，否则返回提示
        /// </summary>
        public string Confirm(string name)
        {
            name = (name ?? "").Trim();
            if (name == "")
                return ResManager.LoadKDString("方案名称不能为空。", "");
            if (!IsNewName && name == _schemaName)
            {
                ReturnValue = name;
                return "";
            }
            IConditionOfSelect service = RemotingHelper.CreateProxy<IConditionOfSelect>();
            Guid userID = ClientInfo.HRUser.HRUserID;
            foreach (string reportName in ReportName)
            {
                if (service.ExistUserScheme(name, userID, reportName))
                    return ResManager.LoadKDString("方案名称已存在，请重新输入。", "");
            }
            if (!IsNewName)
            {
                foreach (string reportName in ReportName)
                    service.RenameUserScheme(_schemaName, userID, reportName, name, IsPublic);
            }
            ReturnValue = name;
            return "";
        }

        private void Confirm()
        {
            string message = Confirm(txtName.Text);
            if (message != "")
            {
                DialogFactory.ShowMessage(message);
                txtName.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
