namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 表数据的类型
    /// </summary>
    public enum TableMetaDataType
    {
        /// <summary>
        /// A table shipped with the product, as opposed to Custom.
        /// </summary>
        BuildIn,
        /// <summary>
        /// 用户自定义表
        /// </summary>
        Custom,
        /// <summary>
        /// 由客户端按元数据文件构造的表(part 015 DBInfo.CreateHrTableMetaData)
        /// </summary>
        MetaFile,
        /// <summary>
        /// 职员信息表（DataTableSqlAccess 把职员主表交给职员保存）：客户端按元数据文件构造的职员维护记录表
        /// </summary>
        EmployeeInfo = MetaFile
    }
}
