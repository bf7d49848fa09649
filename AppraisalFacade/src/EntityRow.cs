using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 实体对象所持的一行数据及其 XxxDB：新建一行、按主键读取、保存。
    /// </summary>
    internal sealed class EntityRow
    {
        private readonly EntityDB _db;
        private readonly DataTable _table;

        private EntityRow(EntityDB db, DataTable table)
        {
            _db = db;
            _table = table;
        }

        public DataRow Row
        {
            get { return _table.Rows[0]; }
        }

        /// <summary>
        /// 新的一行（保存时插入）。
        /// </summary>
        public static EntityRow New(EntityDB db)
        {
            DataTable table = db.EmptyTable;
            table.Rows.Add(table.NewRow());
            return new EntityRow(db, table);
        }

        /// <summary>
        /// 按主键读取；不存在时为 null。
        /// </summary>
        public static EntityRow Find(EntityDB db, Guid id)
        {
            DataTable table = db.GetEntityData(id.ToString());
            return table.Rows.Count == 0 ? null : new EntityRow(db, table);
        }

        /// <summary>
        /// 按主键读取；不存在时抛出异常。
        /// </summary>
        public static EntityRow Load(EntityDB db, Guid id)
        {
            EntityRow entity = Find(db, id);
            if (entity == null)
            {
                throw new ArgumentException(db.TableName + " " + id + " does not exist", "id");
            }
            return entity;
        }

        public void Save()
        {
            _db.Save(_table);
        }
    }
}
