namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 定义命令对象的接口。
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// 执行命令。
        /// </summary>
        void Excute();
    }

}
