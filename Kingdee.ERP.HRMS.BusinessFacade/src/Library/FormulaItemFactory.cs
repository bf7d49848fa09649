/*
 * Builds collections of table fields that serve as items in formulas. GetActualItems loads the
 * field list of one table, either a fixed table id or one the caller passes, and copies every
 * field except three key columns. GetAppraiseResultItems instead fetches three single fields by
 * fixed ids. A lazily created shared instance is exposed through Instance, but the public
 * constructor also allows separate instances.
 */
using System;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.Library
{
    /// <summary>
    /// 公式要素工厂，负责生成公式所需要的要素，比如天数，小时数等
    /// </summary>
    public class FormulaItemFactory
    {
        public FormulaItemFactory()
        {
        }
        /// <summary>
        /// Stays null until Instance is first read.
        /// </summary>
        private static FormulaItemFactory _instance;
        public static FormulaItemFactory Instance
        {
            get
            {
                // The instance is created only on the first read, and every later read returns
                // that same object.
                if(_instance == null)
                {
                    _instance = new FormulaItemFactory();
                }
                return _instance;
            }
                
        }

 

        /// <summary>
        /// 获取实际考勤公式中的要素
        /// </summary>
        /// <returns></returns>
        public TableFieldCollection GetActualItems()
        {
            string tableId = "B0883912-573E-46BC-B9F0-5AA6612960B9";
            Table tbl = new Table(new Guid(tableId));
            TableFieldCollection tblFields = tbl.Fields;
            TableFieldCollection fields = new TableFieldCollection();

            for(int i=0; i<tblFields.Count; i++)
            {
                // Names are compared after ToUpper, so "em_id", "Em_Id" and "EM_ID" are all
                // skipped. The fields that remain keep the table's order.
                if (tblFields[i].SysName.ToUpper() == "ID" || tblFields[i].SysName.ToUpper() == "EM_ID"
                    || tblFields[i].SysName.ToUpper() == "ACTUALPERIODID"
                    )
                    continue;

                fields.Add(tblFields[i]);
            }

            return fields;
        }

        /// <summary>
        /// 获取实际考勤公式中的要素
        /// </summary>
        /// <returns></returns>
        public TableFieldCollection GetActualItems(Guid tableId)
        {            
            // Applies the same filter as the overload without parameters, but to the table the
            // caller names.
            Table tbl = new Table(tableId);
            TableFieldCollection tblFields = tbl.Fields;
            TableFieldCollection fields = new TableFieldCollection();

            for (int i = 0; i < tblFields.Count; i++)
            {
                if (tblFields[i].SysName.ToUpper() == "ID" || tblFields[i].SysName.ToUpper() == "EM_ID"
                    || tblFields[i].SysName.ToUpper() == "ACTUALPERIODID"
                    )
                    continue;

                fields.Add(tblFields[i]);
            }

            return fields;
        }

 

        /// <summary>
        /// 获取考评结果属性数据项(只取分数与等级两项)
        /// </summary>
        /// <returns></returns>
        public TableFieldCollection GetAppraiseResultItems()
        {
            // The collection holds exactly three fields in a fixed order: grade, score, then
            // source data id.
            TableFieldCollection fields = new TableFieldCollection();

            TableField field = TableField.GetTableField(new Guid("B9B20928-5B0C-4A95-8AA6-3C1EDFDE6D18"));//等级
            fields.Add(field);

            field = TableField.GetTableField(new Guid("02E2BBA7-27A5-477C-A7F5-5BE5D2E4238D"));//分数
            fields.Add(field);

            //源数据id
            field = TableField.GetTableField(new Guid("06A9F0A0-D24B-41A8-B0C6-73340D3EE692"));
            fields.Add(field);

            return fields;
        }
    }
}
