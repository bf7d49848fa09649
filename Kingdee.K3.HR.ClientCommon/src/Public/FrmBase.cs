using System;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 客户端窗体的基类
    /// </summary>
    public class FrmBase : DevExpress.XtraEditors.XtraForm
    {
    }
}
