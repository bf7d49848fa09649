/*
 * A mutable bag passed to form load-data handlers. It holds a flag, the active table, a SQL
 * builder and page data. A handler that sets Ehandle reports that it did all the loading itself.
 */
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.SqlBuilder;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 表单操作事件参数
    /// </summary>
    public class HrFormLoadDataEventArgs
    {
        private bool _ehandle;
        private HrTable _activeHrTable;
        /// <summary>
        /// Each instance starts with its own new builder, so SqlBuilder is non-null unless a caller
        /// assigns null.
        /// </summary>
        private SqlBuildFacotry _sqlBuilder = new SqlBuildFacotry();
        /// <summary>
        /// Starts null until a caller assigns page data.
        /// </summary>
        PageData _pageData;
        /// <summary>
        /// 是否已全部自行处理
        /// </summary>
        public bool Ehandle
        {
            get
            {
                return _ehandle;
            }
            set
            {
                _ehandle = value;
            }
        }
        /// <summary>
        /// 当前界面的表单
        /// </summary>
        public HrTable ActiveHrTable
        {
            get
            {
                return _activeHrTable;
            }
            set
            {
                _activeHrTable = value;
            }
        }
        /// <summary>
        /// Sql，是SqlBuildFactory类型
        /// </summary>
        public SqlBuildFacotry SqlBuilder
        {
            get
            {
                return _sqlBuilder;
            }
            set
            {
                _sqlBuilder = value;
            }
        }
        /// <summary>
        /// 每页数据
        /// </summary>
        public PageData PageData
        {
            get
            {
                return _pageData;
            }
            set
            {
                _pageData = value;
            }
        }
    }


}
