/*
 * Builds the column layout, client-side control descriptions and SQL query for a grid that edits
 * employee contract records in batch, and writes the edited rows back. GetInstance gives one
 * instance per session. Setting EditType to Add or Modify runs GenerateInfo, which rebuilds
 * commonTable's field list from the contract table metadata, the optional filter schema and fixed
 * field lists. It then walks the fields in sequence order, appending pipe-separated segments to
 * shared strings and SQL fragments, which the public properties expose. GetDataSource runs the
 * assembled query and keeps an empty clone of its schema that Save fills, so the order is
 * EditType, then GetDataSource, then Save.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Xml;
using System.IO;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.K3.HR.Common.Log;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 合同批量编辑类
    /// </summary>
    public class ContractBatchEdit 
    {
        /// <summary>
        /// 合同编辑类型
        /// </summary>
        public enum ContractEditType
        {
            Init,//初始状态
            Add,//新增
            Modify//维护
        }

        /// <summary>
        /// Private, so instances only come from GetInstance. Both lists hold lower-case names
        /// because they are compared with lower-cased field names: formedField in BuildCommonPart
        /// and AddFormedField, excludeField against the lower-cased names that GetProject returns.
        /// </summary>
        private ContractBatchEdit(string schemaName)
        {
            this.schemaName = schemaName;

            formedField = new ArrayList();
            formedField.AddRange(new string[] {"contractcategoryid", "contractid", "serialno", "signaturedate", "begindate", "enddate", "fisworkcontract", "fworkcontracttype"});

            excludeField = new ArrayList();
            excludeField.AddRange(new string[]{"contractstatus", "continuereason", "changereason", "endreason", 
					"fiseconomyrepair", "feconomyrepairtime", "feconomyrepairfee", "fendworkcontractreason", 
					"fisreceiveendcredence", "terminatedate", "iscurrentstatus", "isdefaultsingletonvalue"});

            // Maps the UI culture to languageIndex, which selects the empPart header row,
            // localized field names and localized reference columns. "zh-chs" gives 0, "zh-cht"
            // gives 1 and "en" gives 2; any other culture, such as "en-us", falls back to 0.
            switch (HRResource.GetCultureInfo().Name.ToLower())
            {
                case "zh-chs":
                    languageIndex = 0;
                    break;
                case "zh-cht":
                    languageIndex = 1;
                    break;
                case "en":
                    languageIndex = 2;
                    break;
                default:
                    languageIndex = 0;
                    break;
            }

            // Init means no layout has been built yet. The EditType setter builds only when the
            // value changes to something other than Init.
            this.editType = ContractEditType.Init;
        }

        /// <summary>
        /// 取得实例
        /// </summary>
        /// <returns></returns>
        public static ContractBatchEdit GetInstance(string schemaName)
        {
            // An empty schema name counts as none, so "" and null compare equal below and
            // GetProject returns no schema fields.
            if(schemaName == "")
            {
                schemaName = null;
            }

            // The instance is kept in the current session, so each user has their own, and a later
            // request gets it back with its built columns and schema.
            ContractBatchEdit current = HttpContext.Current.Session[sessionName] as ContractBatchEdit;
            
            // A new instance is made only when the session has none or the schema name differs.
            // For the same schema the stored instance is reused together with its editType, so
            // assigning the same EditType again does not rebuild the layout.
            if (current == null || current.schemaName != schemaName)
            {
                current = new ContractBatchEdit(schemaName);
                HttpContext.Current.Session[sessionName] = current;
            }
            
            return current;
        }

        /// <summary>
        /// 清除会话中存储的本类
        /// 再次进入页面, 每次都需要重新加载字段
        /// </summary>
        public static void ClearSession()
        {
            HttpContext.Current.Session[sessionName] = null;
        }

        /// <summary>
        /// 合同编辑类型.当重新赋值发生改变时自动生成相应页面信息以供前台调用
        /// </summary>
        public ContractEditType EditType
        {
            get
            {
                return this.editType;
            }
            set
            {
                // Only a change triggers GenerateInfo. Assigning Modify twice keeps the first
                // layout. Assigning Init just records the state and leaves the previously built
                // strings in place.
                if (this.editType != value)
                {                    
                    this.editType = value;
                    if(this.editType != ContractEditType.Init)
                    {
                        GenerateInfo();
                    }
                }
            }
        }
        
        private void AddCommonField()
        {
            // Replaces commonTable with a fresh table built from the contract table metadata. The
            // key field is added first and takes sequence 0, because GenerateInfo has just reset
            // fieldSequence.
            HrTableMetaData HrTableMetaData1 = HrDbHelp.GetHrTableMetaData(contractTableID, true);
            commonTable = new HrTable(HrTableMetaData1);
            commonTable.CreateKeyField();
            commonTable.KeyField.FormatStr = commonTable.KeyField.DictField.Sys_field_name_;
            commonTable.KeyField.Sequence = fieldSequence;
            fieldSequence++;
            // Assigns rather than appends, so "ID" is always the first hidden entry and
            // HiddenField never starts with a separator.
            hiddenField = "ID";
            // Must come after commonTable is assigned, because GetProject calls FindFieldName,
            // which reads commonTable's metadata.
            ArrayList al = GetProject();
            foreach(object o in al)
            {
                if(excludeField.Contains(o))
                {
                    continue;
                }
                AddToHrTable(o.ToString());
            }

            // EM_ID is always requested last in this group. The string overload ignores it if the
            // schema already supplied it.
            AddToHrTable("EM_ID");
        }

        /// <summary>
        /// Turns the saved filter schema into a list of lower-case contract field names. An empty
        /// list comes back when there is no schema name or the session cannot be obtained, because
        /// factory exceptions are swallowed. Any later failure, such as a missing attribute, is
        /// rethrown as a new Exception whose message carries a prefix.
        /// </summary>
        private ArrayList GetProject()
        {
            ArrayList al = new ArrayList();
            try
            {
                if (schemaName == null)
                {
                    return al;
                }

                SchemaSession session = null;
                try
                {
                    session = SchemaSessionFactory.Instance.GetSchemaSession(schemaName);
                }
                catch (Exception)
                {
                }

                if (session == null)
                {
                    return al;
                }

                XmlNodeList nodes = session.SchemaContent.GetElementsByTagName("Select");

                // Only the first Select element is read. Each child node must carry sysName and
                // tableName attributes, otherwise the access throws and the outer catch rethrows.
                foreach(XmlNode node in nodes[0].ChildNodes)
                {
                    string projectSysName = node.Attributes["sysName"].Value.ToLower();
                    string tableName = node.Attributes["tableName"].Value.ToLower();

                    // Columns of the contract table itself map directly. Display columns of the
                    // listed reference tables map to the contract field that points at them. For
                    // example, tableName "s__orgunita" with sysName "Name" becomes "a_unitid". Any
                    // other table goes through FindFieldName.
                    if (tableName == "s__hm_em_contracts")
                    {
                        al.Add(projectSysName);
                    }
                    else if (tableName == "s__orgunita")
                    {
                        if (projectSysName == "name")
                        {
                            al.Add("a_unitid");
                        }
                    }
                    else if (tableName == "s__hr_base_item")
                    {
                        if (projectSysName == "fname")
                        {
                            al.Add("contractcategoryid");
                        }
                    }
                    else if (tableName == "s__hm_em_contractinfo")
                    {
                        if (projectSysName == "name")
                        {
                            al.Add("contractid");
                        }
                    }
                    else if (tableName == "s__hbpc")
                    {
                        if (projectSysName == "fname")
                        {
                            al.Add("fworkcontracttype");
                        }
                    }
                    else
                    {
                        string fieldName = FindFieldName(tableName, projectSysName);
                        // FindFieldName returns "" when nothing matches, and such nodes are
                        // dropped.
                        if (fieldName.Length > 0)
                        {
                            al.Add(fieldName);
                        }
                    }
                    
                }                

                return al;
            }
            catch(Exception e)
            {
                throw new Exception("读取过滤页面信息出错。" + e.Message);
            }
        }

        private string FindFieldName(string tableName, string project)
        {
            // Looks for a contract field whose reference table alias equals tableName and whose
            // display field, in any of the three language variants, equals project. It returns
            // that field's lower-cased system name. Both arguments arrive lower-cased from
            // GetProject. Hashtable order decides which field wins if several match.
            foreach (DictionaryEntry de in commonTable.HrTableMetaData1.HtFieldList)
            {
                HrFieldMetaData hfmd = de.Value as HrFieldMetaData;
                if (hfmd.FRefTableNameAS == null)
                {
                    continue;
                }
                if (hfmd.FRefTableNameAS.ToLower() == tableName)
                {
                    if ((hfmd.FRefShowFieldName != null && hfmd.FRefShowFieldName.ToLower() == project)
                        || (hfmd.FRefShowFieldName_CHT != null && hfmd.FRefShowFieldName_CHT.ToLower() == project)
                        || (hfmd.FRefShowFieldName_EN != null && hfmd.FRefShowFieldName_EN.ToLower() == project))
                    {
                        return hfmd.Sys_field_name_.ToLower();
                    }
                }
            }
            
            return "";
        }


        private void AddFormedField()
        {
            // Adds the fields in list order. A field already brought in by the schema keeps its
            // earlier sequence, but BuildFormedPart still emits these fields first.
            foreach(string tableName in formedField)
            {
                AddToHrTable(tableName);
            }
        }

        private void AddToHrTable(string fieldName)
        {
            // Unknown names and fields already in the table are skipped, so each field is added
            // once and sequences stay contiguous from 0, which ChangeHtToList relies on.
            HrFieldMetaData hfmd = FindMetaDataByFieldName(fieldName);

            if (hfmd != null && !commonTable.HtFieldList.Contains(hfmd.ID))
            {
                HrField hf = new HrField(hfmd);
                commonTable.AddHrField(hf);
                hf.FormatStr = hf.DictField.Sys_field_name_;
                hf.Sequence = fieldSequence;
                fieldSequence++;
            }
        }

        private void AddToHrTable(Guid fieldID)
        {
            // Unlike the string overload, this does not check commonTable.HtFieldList for an
            // existing entry. AddRelatedField checks before calling.
            if (commonTable.HrTableMetaData1.HtFieldList.Contains(fieldID))
            {
                HrFieldMetaData hfmd = commonTable.HrTableMetaData1.HtFieldList[fieldID] as HrFieldMetaData;
                if (hfmd != null)
                {
                    HrField hf = new HrField(hfmd);
                    commonTable.AddHrField(hf);
                    hf.FormatStr = hf.DictField.Sys_field_name_;
                    hf.Sequence = fieldSequence;
                    fieldSequence++;
                }
            }
        }

        private HrField[] ChangeHtToList()
        {
            // Uses Sequence as the array index, so it requires the sequences to be exactly 0 to
            // Count-1. A sequence at or above Count throws IndexOutOfRangeException, and a gap
            // leaves a null slot.
            HrField[] outFields = new HrField[commonTable.HtFieldList.Count];

            foreach (HrField hf in commonTable.HtFieldList.Values)
            {
                outFields[hf.Sequence] = hf;
            }

            return outFields;
        }

        private HrFieldMetaData FindMetaDataByFieldName(string fieldName)
        {
            fieldName = fieldName.ToLower();
            HrFieldMetaData metaData = null;

            // Four alias names map to fixed field ids. Any other name is matched
            // case-insensitively against every field's system name, and the last match in
            // hashtable order is kept. The result is null when nothing matches.
            switch (fieldName)
            {
                case "contractname":// 合同章节
                    metaData = commonTable.HrTableMetaData1.HtFieldList[new Guid("81C24485-280F-4304-BF9A-57ED47A5DA8F")] as HrFieldMetaData;
                    return metaData;
                case "contractcategory":// 合同类别
                    metaData = commonTable.HrTableMetaData1.HtFieldList[new Guid("ECABC9C6-AB1B-4B7D-815F-46B2B4246C79")] as HrFieldMetaData;
                    return metaData;
                case "a_unitname":// 甲方
                    metaData = commonTable.HrTableMetaData1.HtFieldList[new Guid("C6E91480-1463-4D7E-A438-776DCE23D10D")] as HrFieldMetaData;
                    return metaData;
                case "delegateperson":// 甲方代表
					metaData = commonTable.HrTableMetaData1.HtFieldList[new Guid("E5518941-CF5D-4010-BD14-9440C9C1D3D0")] as HrFieldMetaData;
					return metaData;
            }
            
            foreach (DictionaryEntry de in commonTable.HrTableMetaData1.HtFieldList)
            {
                if (fieldName == (de.Value as HrFieldMetaData).Sys_field_name_.ToLower())
                {
                    metaData = de.Value as HrFieldMetaData;
                }
            }

            return metaData;
         }


        /// <summary>
        /// 生成信息.
        /// </summary>
        private void GenerateInfo()
        {
            // Every Build method appends, so all accumulated strings and the sequence counter
            // restart here. sqlFrom starts again with the contract join under alias F, which all
            // field selects use. contractID is cleared too, so ContractID must be assigned after
            // EditType.
            sqlSelect = "";
            sqlFrom = " inner join HM_EM_Contracts F on F.EM_ID=A.EM_ID";
            sqlWhere = "";
            cellTypes = "";
            comboBoxDataSource_Str = "";
            contractID = "";
            fieldSequence = 0;
            fieldText = "";
            headerText = "";
            colsWidth = "";
            hiddenField = "";
            readonlyField = "";
            f7Column = "";
            dateField = "";
            numberField = "";
            textboxField = "";

            // Empties the old table's list. AddCommonField then replaces commonTable with a new
            // one.
            if (commonTable != null)
            {
                commonTable.HtFieldList.Clear();
            }

            AddCommonField();

            // 如果是新增合同. 合同中自带字段需要放置在页面第一列显示
            if (editType == ContractEditType.Add)
            {
                // Formed fields are added after the common fields, so they receive later sequence
                // numbers. BuildCommonPart moves them to the front anyway.
                AddFormedField();
            }

            // Runs after all other fields are in place, because it decides what to add based on
            // which fields are present.
            AddRelatedField();

            // Emits the columns only once the field list is final.
            BuildCommonPart();          


            // When the 甲方 field is not in the table, its id is still selected and ORG_Unit joined.
            // Save reads the A_UnitID column from rows cloned from this query's schema. When the
            // field is present, BuildColumn selects it instead.
            if (!commonTable.HtFieldList.Contains(new Guid("C6E91480-1463-4D7E-A438-776DCE23D10D")))
            {
                sqlSelect += ",A_UnitID";
                sqlFrom += " left join ORG_Unit on ORG_Unit.ID=F.A_UnitID";
            }

            // Adds the business-group and company joins that the a_address column in BuildColumn
            // reads from, chosen by ORG_Unit.CategoryID.
            if(commonTable.HtFieldList.Contains(new Guid("712204BB-5E2E-4B7F-B2F3-BDFD9B2E3FA4")))
            {
                sqlFrom += "  left join ORG_BusinessGroup on ORG_Unit.ID=ORG_BusinessGroup.UnitID\r\n\t\t\t\t\t\t\t\t\tleft join ORG_Company on ORG_Unit.ID=ORG_Company.UnitID";
            }

        }

        private void BuildCommonPart()
        {
            // 从commontable中生成公共信息
            HrField[] fields = ChangeHtToList();

            // In Add mode the formed fields come first, in formedField order, and the remaining
            // fields follow in sequence order, skipping the formed ones so that no column appears
            // twice. In Modify mode every field is emitted in sequence order.
            if (editType == ContractEditType.Add)
            {
                // 合同固有字段排在首位.
                BuildFormedPart();
                foreach (HrField hf in fields)
                {
                    if (!formedField.Contains(hf.DictField.Sys_field_name_.ToLower()))
                    {
                        BuildColumn(hf);
                    }
                }
                return;
            }
            foreach (HrField hf in fields)
            {
                BuildColumn(hf);
            }
        }

        // 自动添加相关的字段
        private void AddRelatedField()
        {
            // In Modify mode a 合同章节 field pulls in the 合同类别 field if it is missing, and lists that
            // field's display column as hidden.
            if (editType == ContractEditType.Modify && commonTable.HtFieldList.Contains(new Guid("81C24485-280F-4304-BF9A-57ED47A5DA8F")))// 如果包含合同章节字段
            {
                Guid fieldid = new Guid("ECABC9C6-AB1B-4B7D-815F-46B2B4246C79");
                if (!commonTable.HtFieldList.Contains(fieldid))
                {
                    AddToHrTable(fieldid);
                    hiddenField += "|ContractCategoryID_name";                    
                }
            }

            // Fields C6E91480 and 712204BB are kept together. Whichever is present pulls in the
            // other, which is added at the end and listed as hidden.
            if (commonTable.HtFieldList.Contains(new Guid("C6E91480-1463-4D7E-A438-776DCE23D10D")) && !commonTable.HtFieldList.Contains(new Guid("712204BB-5E2E-4B7F-B2F3-BDFD9B2E3FA4")))
            {
                AddToHrTable(new Guid("712204BB-5E2E-4B7F-B2F3-BDFD9B2E3FA4"));
                hiddenField += "|A_Address";
            }

            if (!commonTable.HtFieldList.Contains(new Guid("C6E91480-1463-4D7E-A438-776DCE23D10D")) && commonTable.HtFieldList.Contains(new Guid("712204BB-5E2E-4B7F-B2F3-BDFD9B2E3FA4")))
            {
                AddToHrTable(new Guid("C6E91480-1463-4D7E-A438-776DCE23D10D"));
                hiddenField += "|A_UnitID_name";
            }

        }

        private void BuildFormedPart()
        {
            // Each name is resolved to metadata and then to the HrField by id. This requires every
            // formedField entry to be in commonTable, which AddFormedField ensures in Add mode.
            foreach (string hf in formedField)
            {
                BuildColumn(commonTable.HtFieldList[FindMetaDataByFieldName(hf).ID] as HrField);
            }
        }

        private void BuildColumn(HrField hrField)
        {
            // Every column appends exactly one segment to fieldText, headerText, colsWidth and
            // cellTypes, so the four strings stay index-aligned for the page. Five system names
            // get fixed handling and return early. The other fields are selected from F and typed
            // by data type, then by control type.
            bool hasReadOnlyField = false;
            switch (hrField.FormatStr.ToLower())
            {
                case "b_address":
                    // 常驻地址
                    fieldText += "|" + hrField.FormatStr;
                    headerText += GetFieldName(hrField);
                    colsWidth += "|20";
                    cellTypes += "|" + hrField.FormatStr;
                    readonlyField += "|" + hrField.FormatStr;
                    // These read-only columns come from the employee table A, not from the
                    // contract table F.
                    sqlSelect += ", A.Address as " + hrField.FormatStr;
                    return;
                case "b_cardid":
                    // 身份证
                    fieldText += "|" + hrField.FormatStr;
                    headerText += GetFieldName(hrField);
                    colsWidth += "|15";
                    cellTypes += "|" + hrField.FormatStr;
                    readonlyField += "|" + hrField.FormatStr;
                    // Falls back to the passport number when the ID card value is null or empty.
                    sqlSelect += ",Case when A.IDCardID is null or A.IDCardID='' then A.PastportNum else A.IDCardID end as " + hrField.FormatStr;
                    return;
                case "a_address":
                    // 公司地址
                    fieldText += "|" + hrField.FormatStr;
                    headerText += GetFieldName(hrField);
                    colsWidth += "|20";
                    cellTypes += "|" + hrField.FormatStr;
                    readonlyField += "|" + hrField.FormatStr;
                    // CategoryID 1 takes the business-group address, 2 takes the company address,
                    // and anything else gives null. The joins are added at the end of
                    // GenerateInfo.
                    sqlSelect += @", case ORG_Unit.CategoryID when 1 then ORG_BusinessGroup.Address 
						when 2 then ORG_Company.Address else null end as " + hrField.FormatStr;
                    return;
                case "contractcategoryid":// 合同类别仅作为合同章节, 以便动态生成
                    fieldText += "|" + hrField.FormatStr;
                    headerText += GetFieldName(hrField);
                    colsWidth += "|10";
                    cellTypes += "|" + hrField.FormatStr;
                    // The raw category id is hidden. BuildF7ShowField then adds a visible "_name"
                    // column for it, which it marks read-only.
                    hiddenField += "|" + hrField.FormatStr;
                    sqlSelect += ", F." + hrField.FormatStr;
                    BuildF7ShowField(hrField);
                    return;
                case "em_id":// 员工标识
                    fieldText += "|" + hrField.FormatStr;
                    headerText += GetFieldName(hrField);
                    colsWidth += "|10";
                    cellTypes += "|" + hrField.FormatStr;
                    hiddenField += "|" + hrField.FormatStr;
                    sqlSelect += ", F." + hrField.FormatStr;
                    return;
            }
            fieldText += "|" + hrField.FormatStr;
            headerText += GetFieldName(hrField);
            colsWidth += GetCellWidth(hrField);
            sqlSelect += ", F." + hrField.FormatStr;
            

            cellTypes += "|" + hrField.FormatStr;
            // A bit field always becomes a Yes/No combo box, whatever its control type.
            if (hrField.DictField.DataType == "bit")
            {
                cellTypes += "=ComboBox";
                // Entries are separated by "^" and each has the form "name=<SPComboBox>…".
                // ComboBoxDataSource_Str strips the first "^".
                comboBoxDataSource_Str += "^" + hrField.FormatStr + "=" + YesOrNo;
            }
            else
            {
                switch (hrField.ControlType)
                {
                    case HrControlShowType.CheckBox:
                        cellTypes += "=CheckBox";
                        break;
                    case HrControlShowType.Combox:
                        cellTypes += "=ComboBox";
                        BuildComboBoxData(hrField);
                        break;
                    case HrControlShowType.F7Select:
                        cellTypes += "";
                        // The raw id column is hidden and gets no type suffix. BuildF7ShowField
                        // then appends a second, visible "_name" column, so one F7 field adds two
                        // segments to each aligned list.
                        hiddenField += "|" + hrField.FormatStr;
                        BuildF7ShowField(hrField);
                        break;
                    case HrControlShowType.DateTime:
                        cellTypes += "=Date";
                        dateField += "|" + hrField.FormatStr;
                        break;
                    case HrControlShowType.Date:
                        cellTypes += "=Date";
                        dateField += "|" + hrField.FormatStr;
                        break;
                    case HrControlShowType.Time:
                        cellTypes += "Time";
                        break;
                    case HrControlShowType.Deciaml:
                        cellTypes += "=Number";
                        // The entry is "name^digits", where digits is DataLength minus FWeiSu. For
                        // example, length 18 with FWeiSu 2 gives "|name^16".
                        numberField += "|" + hrField.FormatStr + "^" + (hrField.DictField.DataLength - hrField.DictField.FWeiSu).ToString();
                        break;
                    case HrControlShowType.Number:
                        cellTypes += "=Int";
                        break;
                    case HrControlShowType.MutiLineTextBox:
                        // The entry is "name^1" for multi-line or "name^0" for single-line,
                        // followed by "^length" unless the type is ntext. For example, a
                        // single-line field of length 50 gives "|name^0^50".
                        textboxField += "|" + hrField.FormatStr + "^1";
                        if (hrField.DictField.DataType.ToLower() != "ntext")
                        {
                            textboxField += "^" + hrField.DictField.DataLength;
                        }
                        hasReadOnlyField = true;
                        break;
                    case HrControlShowType.TextBox:
                        textboxField += "|" + hrField.FormatStr + "^0";
                        if (hrField.DictField.DataType.ToLower() != "ntext")
                        {
                            textboxField += "^" + hrField.DictField.DataLength;
                        }
                        hasReadOnlyField = true;
                        break;
                    default:
                        hasReadOnlyField = true;
                        break;
                }
            }

            // A column is read-only when the field is ReadOnly, or when it is a uniqueidentifier
            // shown as a text box or as an unhandled control type.
            if (hrField.ReadOnly || (hrField.DictField.DataType.ToLower() == "uniqueidentifier" && hasReadOnlyField))
            {
                readonlyField += "|" + hrField.FormatStr;
            }
        }

        /// <summary>
        /// 生成F7控件所需文本, 以及sql语句
        /// </summary>
        /// <param name="hrField"></param>
        private void BuildF7ShowField(HrField hrField)
        {
            // Resolves the referenced key field, its display field and their table. It then adds a
            // "_name" column that selects the display field through a left join on the reference
            // table. For field X referencing table T with key K and display N, it appends ", T.N
            // as X_name" and " left join T on F.X=T.K". The header reuses the field's own name.
            HrFieldMetaData hfmdKey = HrDbHelp.GetHrFieldMetaData(hrField.DictField.RefFieldID);
            HrFieldMetaData hfmdField = HrDbHelp.GetHrFieldMetaData(hrField.DictField.RefShowFieldID);
            HrTableMetaData htmd = HrDbHelp.GetHrTableMetaData(hfmdKey.TableID, false);

            string projectName = hrField.FormatStr + "_name";

            cellTypes += "|" + projectName;
           
            fieldText += "|" + projectName;
            headerText += GetFieldName(hrField);
            colsWidth += GetCellWidth(hrField);
            
            // The display column is read-only when the field is ReadOnly or is the contract
            // category. Otherwise it goes into f7Column so that the page can attach a picker to
            // it.
            if (hrField.ReadOnly || projectName== "ContractCategoryID_name")
            {
                readonlyField += "|" + projectName;
            }
            else
            {
                f7Column += "|" + projectName;
            }

            sqlSelect += ", " + htmd.Sys_table_name + "." + hfmdField.Sys_field_name_ + " as " + projectName;
            sqlFrom += " left join " + htmd.Sys_table_name + " on F." + hrField.FormatStr + "=" + htmd.Sys_table_name + "." + hfmdKey.Sys_field_name_;
        }

        private string GetCellWidth(HrField hrField)
        {
            // Returns "|18" for the four listed ids and "|10" for everything else. The leading "|"
            // keeps the width segment aligned with the other lists.
            string cellwidth = "|";
            switch (hrField.DictField.ID.ToString().ToUpper())
            {
                case "0A673259-87C4-4B20-B0E3-E82C9CFB0F46":
                    cellwidth += "18";
                    break;
                case "81C24485-280F-4304-BF9A-57ED47A5DA8F":// 合同章节
                    cellwidth += "18";
                    break;
                case "ECABC9C6-AB1B-4B7D-815F-46B2B4246C79":// 合同类别
                    cellwidth += "18";
                    break;
                case "C6E91480-1463-4D7E-A438-776DCE23D10D":// 甲方
                    cellwidth += "18";
                    break;
                default:
                    cellwidth += "10";
                    break;
            }
            return cellwidth;
        }

        // 生成combobox的数据源
        private void BuildComboBoxData(HrField hrField)
        {
            // Builds an SPComboBox XML that starts with an empty item and then adds one item per
            // reference row, with the display column as Name and the key column as Value (select
            // order: display, key). For HR_BASE_PUBLICCODE the display column takes the language
            // suffix, and rows are filtered by FBusinessTypeID when it is set. An empty key field
            // name or table name leaves only the empty item.
            HrFieldMetaData hfmdKey = HrDbHelp.GetHrFieldMetaData(hrField.DictField.RefFieldID);
            HrFieldMetaData hfmdField = HrDbHelp.GetHrFieldMetaData(hrField.DictField.RefShowFieldID);
            HrTableMetaData htmd = HrDbHelp.GetHrTableMetaData(hfmdKey.TableID, false);
            comboBoxDataSource_Str += "^" + hrField.FormatStr + "=<SPComboBox><Items><Name></Name><Value></Value></Items>";
            string sql = "";
            if (hfmdKey.Sys_field_name_.Length > 0 && htmd.Sys_table_name.Length > 0)
            {
                sql = "," + hfmdKey.Sys_field_name_ + " From " + htmd.Sys_table_name;
                // 如果是基础资料表, 则需要进行处理.
                if (htmd.Sys_table_name.ToUpper() == "HR_BASE_PUBLICCODE")
                {
                    switch (languageIndex)
                    {
                        case 0:
                            sql = "Select " + hfmdField.Sys_field_name_ + sql;
                            break;
                        case 1:
                            sql = "Select " + hfmdField.Sys_field_name_ + "_cht" + sql;
                            break;
                        case 2:
                            sql = "Select " + hfmdField.Sys_field_name_ + "_en" + sql;
                            break;
                        default:
                            sql = "Select " + hfmdField.Sys_field_name_ + sql;
                            break;
                    }
                    if (hrField.DictField.FBusinessTypeID != Guid.Empty)
                    {
                        sql = sql + " WHERE FCategoryTypeID='" + hrField.DictField.FBusinessTypeID.ToString() + "'";
                    }
                }
                else
                {
                    sql = "Select " + hfmdField.Sys_field_name_ + sql;
                }

                DataTable dt;

                DbUtils.RunSelectCommand(sql, out dt);
                // A null result leaves the list with only the empty item before the closing tag.
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        comboBoxDataSource_Str += "<Items><Name>" + dr[0].ToString() + "</Name><Value>" + dr[1].ToString() + "</Value></Items>";
                    }
                }
            }

            comboBoxDataSource_Str += "</SPComboBox>";
        }

        private string YesOrNo
        {
            // The list starts with an empty item, then Yes→True and No→False in the current
            // language. The values "True" and "False" are what bool.Parse accepts in Save.
            get
            {
                string returnStr = "<SPComboBox><Items><Name></Name><Value></Value></Items>";
                switch (languageIndex)
                {
                    case 1:// 繁体
                        returnStr += "<Items><Name>是</Name><Value>True</Value></Items>";
                        returnStr += "<Items><Name>否</Name><Value>False</Value></Items>";
                        break;
                    case 2:// 英语
                        returnStr += "<Items><Name>Yes</Name><Value>True</Value></Items>";
                        returnStr += "<Items><Name>No</Name><Value>False</Value></Items>";
                        break;
                    default:
                        returnStr += "<Items><Name>是</Name><Value>True</Value></Items>";
                        returnStr += "<Items><Name>否</Name><Value>False</Value></Items>";
                        break;
                }
                returnStr += "</SPComboBox>";
                return returnStr;
            }
        }

        private string GetFieldName(HrField hrField)
        {
            string returnValue;

            // Returns the localized display name prefixed with "|", so callers append it directly
            // as one header segment.
            switch (languageIndex)
            {
                case 0:
                    returnValue = hrField.DictField.Name;
                    break;
                case 1:// 繁体
                    returnValue = hrField.DictField.Name_Cht;
                    break;
                case 2:// 英语
                    returnValue = hrField.DictField.Name_En;
                    break;
                default:
                    returnValue = hrField.DictField.Name;
                    break;
            }

            returnValue = "|" + returnValue;

            return returnValue;
        }

        /// <summary>
        /// 列名. 依次为员工id, 姓名(显示字段)
        /// </summary>
        public string FieldText
        {
            get
            {
                // empPart[3] holds the seven employee column names. The built string starts with
                // "|", so the two halves join into one pipe-separated list.
                return empPart[3] + fieldText;
            }
        }

       /// <summary>
        /// 表头名称
        /// </summary>
        public string HeaderText
        {
            get
            {
                // Rows 0 to 2 of empPart are the headers for the same seven employee columns in
                // each language, chosen by languageIndex.
                return empPart[languageIndex] + headerText;
            }
        }

        /// <summary>
        /// 确定服务器端需要处理的控件
        /// </summary>
        public string CellTypes
        {
            get
            {
                // The employee columns carry no "=Type" suffix.
                return empPart[4] + cellTypes;
            }
        }

        /// <summary>
        /// 列宽
        /// </summary>
        public string ColsWidth
        {
            get
            {
                // Seven widths for the employee columns, in the same order as their names.
                return empPart[5] + colsWidth;
            }
        }

        public string ReadonlyField
        {
            get
            {
                // The employee columns are always read-only.
                return empPart[3] + readonlyField;
            }
        }

        public string F7Column
        {
            get
            {
                // These lists get no employee prefix. ProcessString only drops the leading
                // separator.
                return ProcessString(f7Column);
            }
        }

        /// <summary>
        /// 隐藏字段
        /// </summary>
        public string HiddenField
        {
            get
            {
                // Returned as is, because it starts with "ID" from AddCommonField rather than with
                // a separator.
                return hiddenField;
            }
        }

        /// <summary>
        /// 日期控件数据
        /// </summary>
        public string DateField
        {
            get
            {
                return ProcessString(dateField);
            }
        }

        /// <summary>
        /// 数字控件数据
        /// </summary>
        public string NumberField
        {
            get
            {
                return ProcessString(numberField);
            }
        }

        /// <summary>
        /// textbox控件数据(略大/略小的文本框)
        /// </summary>
        public string TextboxField
        {
            get
            {
                return ProcessString(textboxField);
            }
        }

        /// <summary>
        /// 下拉列表数据
        /// </summary>
        public string ComboBoxDataSource_Str
        {
            get
            {
                return ProcessString(comboBoxDataSource_Str);
            }
        }

        /// <summary>
        /// 需要批量编辑的合同ID集合
        /// </summary>
        public string ContractID
        {
            set
            {
                // Null or "" leaves no contract filter. Otherwise the value becomes " and F.ID in
                // ('…','…')". An id that is not a valid Guid makes the Guid constructor throw
                // here.
                contractID = value;
                if (contractID != null && contractID != "")
                {
                    contractID = " and F.ID in (" + ToGuidList(contractID) + ")";
                }
            }
        }

        /// <summary>
        /// 将逗号分隔的ID转换为SQL中的GUID列表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string ToGuidList(string ids)
        {
            // Each comma-separated piece is trimmed, parsed as a Guid and written in canonical
            // form, then quoted. For example, " a1…, b2… " becomes "'a1…','b2…'". An empty piece,
            // such as one after a trailing comma, throws FormatException.
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = new Guid(parts[i].Trim()).ToString();
            }
            return "'" + string.Join("','", parts) + "'";
        }

        /// <summary>
        /// 前置或后置不需要的符号
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string ProcessString(string str)
        {
            // Null gives "". One leading "|" or "^" is removed, so "|a|b" becomes "a|b".
            if (str == null)
            {
                return "";
            }
            if (str.StartsWith("|") || str.StartsWith("^"))
            {
                return str.Substring(1);
            }
            return str;
        }

        /// <summary>
        /// 取得要批量编辑的基础数据源
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataSource()
        {
            // Joins the fixed employee select, the field selects, the fixed employee joins, the
            // built joins and the fixed where clause. Modify adds the contract-id filter and the
            // current-status condition. Any other mode adds "1=2", so only the column schema
            // returns and the grid starts empty.
            string sql = select + sqlSelect + from + sqlFrom + where;
         
            switch (editType)
            {
                case ContractEditType.Modify:
                    sql += sqlWhere + contractID + "and F.IsCurrentStatus=1";
                    break;
                default:
                    sql += " and 1=2";
                    break;
            }

            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);
            // Save clones this schema as its write target, so this method must run before Save.
            commonTable.datatablesource = dt.Clone();

            return dt;
        }

        /// <summary>
        /// Returns rows for the chosen employees, to start new contracts, as DataSet XML. Each row
        /// carries the employee columns, optional B_Address and B_CardID columns when those field
        /// ids are in the table, and a fresh newid() as ID. Any exception is swallowed and the
        /// result is whatever the writer already holds, usually "".
        /// </summary>
        public string GetDataSource(string empIDs)
        {
            StringWriter sw = new StringWriter();

            try
            {
                empIDs = "(" + ToGuidList(empIDs) + ")";
                DataTable dt;
                string sql = select;
                sql += ",A.EM_ID";

                if (commonTable.HtFieldList.Contains(new Guid("CE51F584-BFEB-4FC8-A18C-E30E37E76566")))
                {
                    sql += ",A.Address as B_Address";
                }

                if (commonTable.HtFieldList.Contains(new Guid("EBA10E5C-FED8-49C1-959D-FDFF682034D4")))
                {
                    sql += ",Case when A.IDCardID is null or A.IDCardID='' then A.PastportNum else A.IDCardID end as B_CardID";
                }

                sql += @", newid() as ID " + from + @where + " and A.EM_ID in " + empIDs;
                DbUtils.RunSelectCommand(sql, out dt);
                // DataTable.DataSet is null when the table is not in a DataSet, and the catch
                // below would then return "".
                dt.DataSet.WriteXml(sw);                
            }
            catch (Exception)
            {
            }

            return sw.ToString();
        }


        /// <summary>
        /// 保存信息
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public ArrayList Save(DataTable dt)
        {
            // Copies each grid row into a typed row of the query schema and returns error entries
            // of the form "id|0" for the employment-contract conflict and "id|1" for a failed
            // write.
            ArrayList errorlist = new ArrayList();

            HrTable table = commonTable;
            DataTable writeTable = table.datatablesource.Clone();

            foreach (DataRow dr in dt.Rows)
            {
                DataRow tempDr = writeTable.NewRow();
                writeTable.Rows.Add(tempDr);

                // Fsp_isNewRow must hold an integer, otherwise int.Parse throws out of Save. For
                // an existing row (0), the key is set and then AcceptChanges is called, so the
                // field assignments below mark the row Modified. New rows stay Added.
                if (int.Parse(dr["Fsp_isNewRow"].ToString()) == 0)
                {
                    // An empty key for an existing row becomes DBNull.
                    object tempObject = dr[commonTable.KeyField.FormatStr];
                    tempDr[commonTable.KeyField.FormatStr] = (tempObject.ToString().Length > 0) ? (object)new Guid(tempObject.ToString()) : DBNull.Value;
                    tempDr.AcceptChanges();
                }

                foreach (HrField hf in commonTable.HtFieldList.Values)
                {
                    // The key field is written only for new rows, because existing rows already
                    // received it before AcceptChanges.
                    if (hf != commonTable.KeyField || int.Parse(dr["Fsp_isNewRow"].ToString()) != 0)
                    {
                        // Each field was selected under its FormatStr in BuildColumn, so the
                        // column exists here.
                        DataColumn dc = writeTable.Columns[hf.FormatStr];
                        object tempObject = dr[hf.FormatStr];
                        // In every branch an empty string becomes DBNull. Bool, Guid and DateTime
                        // values are parsed, strings are kept, and any other column type receives
                        // the text.
                        if (dc.DataType == typeof(bool))
                        {
                            tempDr[hf.FormatStr] = (tempObject.ToString().Length > 0) ? (object)bool.Parse(tempObject.ToString()) : DBNull.Value;
                        }
                        else if (dc.DataType == typeof(string))
                        {
                            tempDr[hf.FormatStr] = (tempObject.ToString().Length > 0) ? tempObject : DBNull.Value;
                        }
                        else if (dc.DataType == typeof(Guid))
                        {
                            tempDr[hf.FormatStr] = (tempObject.ToString().Length > 0) ? (object)new Guid(tempObject.ToString()) : DBNull.Value;
                        }
                        else if (dc.DataType == typeof(DateTime))
                        {
                            tempDr[hf.FormatStr] = (tempObject.ToString().Length > 0) ? (object)DateTime.Parse(tempObject.ToString()) : DBNull.Value;
                        }
                        else
                        {
                            tempDr[hf.FormatStr] = (tempObject.ToString().Length > 0) ? (object)tempObject.ToString() : DBNull.Value;
                        }
                    }
                }

            }

            // 记录不符合同时存在条件的合同记录, 跳过这些记录, 然后保存其余数据
            bool b = this.commonTable.HtFieldList.Contains(new Guid("616F3333-FF2E-4C9F-8AA9-97393332D482"));
            // When field 616F3333 is absent, every row is checked. When it is present, only rows
            // whose FIsWorkContract is true are checked.
            foreach (DataRow dr in writeTable.Rows)
            {
                if (!b || (dr["FIsWorkContract"] != DBNull.Value && (bool)dr["FIsWorkContract"]))
                {
                    // A_UnitID is always selected (see GenerateInfo). These casts sit outside the
                    // per-row try, so EM_ID and ID must hold Guids here. A conflicting row is
                    // reported with "|0" and is not written.
                    if (dr["A_UnitID"] != DBNull.Value && Contract.HasAAndBEmploymentContract(
                            (Guid)dr["A_UnitID"], (Guid)dr["EM_ID"], (Guid)dr["ID"]))
                    {
                        errorlist.Add(dr["ID"].ToString() + "|0");
                        continue;
                    }
                }

                try//保存本行记录
                {
                    // Logging failures, including a missing SerialNo column, only produce a
                    // warning and do not stop the write.
                    try
                    {
                        #region 日志记录
                        Employee employee = Employee.GetEmployee((Guid)dr["EM_ID"]);
                        // An existing column never returns null, and DBNull.ToString() gives "",
                        // so an empty serial number logs as "".
                        string serialNo = dr["SerialNo"] != null ? dr["SerialNo"].ToString() : "";
                        if (dr.RowState == DataRowState.Added)
                        {
                            LogProxy.Info("HRC00035",
                                string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新增合同：{0}({1})，合同编号：{2}", "009019054776"),
                                employee.Name, employee.Code, serialNo));
                        }
                        else if (dr.RowState == DataRowState.Modified)
                        {
                            LogProxy.Info("HRC00035",
                                string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改合同：{0}({1})，合同编号：{2}", "009019054777"),
                                employee.Name, employee.Code, serialNo));
                        }
                        else if (dr.RowState == DataRowState.Deleted)
                        {
                            LogProxy.Info("HRC00035",
                                string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除合同：{0}({1})，合同编号：{2}", "009019054782"),
                                employee.Name, employee.Code, serialNo));
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        LogProxy.Warn(ex.Message, ex);
                    }

                    // A failure here is caught by the outer catch, which records "|1" and moves on
                    // to the next row.
                    DataTableSqlAccess.UpdateData(table, dr);
                }
                catch (Exception)
                {
                    errorlist.Add(dr["ID"].ToString() + "|1");
                }
            }

            return errorlist;
        }
        #region 成员变量


        /// <summary>
        /// Six rows: 0 to 2 are headers per language, 3 and 4 are column names for FieldText,
        /// ReadonlyField and CellTypes, and 5 is widths. Each row has seven "|"-separated entries
        /// that must stay in the same order as the columns in select.
        /// </summary>
        private string[] empPart = { @"职员代码|姓名|组织单元全称|职位|入司日期|试用期长度（月）|转正日期",
                                @"職員代碼|姓名|組織單元全稱|職位|入司日期|試用期長度（月）|轉正日期",
                                @"Employee Code|Name|Org Unit Full Name|Position Title|Company Joining Date|Probation Period(months)|Probation to Permanent Date",
                                @"employeeCode|employeeName|unitName|positionName|EnterDate|ProbationTerm|InDueDate",
                                @"employeeCode|employeeName|unitName|positionName|EnterDate|ProbationTerm|InDueDate",
                                @"10|8|45|15|8|13|8"
                              };

        /// <summary>
        /// Selects seven employee columns plus EM_ID. CONVERT style 120 with nvarchar(10) gives
        /// dates as yyyy-mm-dd.
        /// </summary>
        private string select = @"select A.EM_ID, A.Code as employeeCode, A.Name as employeeName, D.FullName AS unitName, C.name AS positionName, CONVERT(nvarchar(10), E.EnterDate, 120) as EnterDate, E.ProbationTerm, CONVERT(nvarchar(10), E.InDueDate, 120) as InDueDate";
        private string from = @" from HM_Employees A
									inner join org_position_employee B ON A.EM_ID=B.emid
									inner join org_position C on C.id=B.positionid
									inner join org_unit D on D.id = C.unitid
									inner join HM_Em_WorkInfo E on E.EM_ID=A.EM_ID";
        /// <summary>
        /// Only active employees on their primary position in an active unit. Later fragments
        /// append with " and".
        /// </summary>
        private string where = @" where A.status=1 and B.isprimary=1 and C.isdelete=0 and D.statusID =1";
        private string fieldText = "";
        private string sqlFrom = " inner join HM_EM_Contracts F on F.EM_ID=A.EM_ID";
        
        private const string sessionName = "ContractBatchEdit";

        private HrTable commonTable;// 用以保存表结构信息
        private Guid contractTableID = new Guid("95526CA7-4FDB-4584-9138-BC7715938274");// 合同表ID

        private ArrayList formedField;// 合同记录固有字段
        private ArrayList excludeField;// 不必显示在页面的字段

        // 记录字段信息, 以便向页面传递数据
        private string headerText;
        private string cellTypes;
        private string colsWidth;
        private string readonlyField;
        private string hiddenField;
        private string dateField;
        private string numberField;
        private string textboxField;
        private string comboBoxDataSource_Str;
        private string f7Column;
        private string sqlSelect;
        private string sqlWhere;

        private string contractID;
        /// <summary>
        /// Next sequence number. It is reset to 0 in GenerateInfo and doubles as the array index in
        /// ChangeHtToList.
        /// </summary>
        private int fieldSequence;
        private int languageIndex;

        private ContractEditType editType;

        /// <summary>
        /// Null means no filter schema. GetInstance turns "" into null.
        /// </summary>
        private string schemaName;// 过滤页面

        #endregion
    }
}
