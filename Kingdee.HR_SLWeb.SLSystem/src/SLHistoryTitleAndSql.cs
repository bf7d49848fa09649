/*
 * Builds the pieces that a salary-history grid needs from two tables, the item rows and the
 * attribute rows. The pieces are two pipe-delimited header rows and an SQL select list, plus a
 * cell-merge script for other controls, or field, cell-type and column-code lists for the
 * "KDSpread" control type. GetSLHistoryTitleAndSql calls four builders in a fixed order: leading
 * fixed columns, attributes, items, then trailing fixed columns. Each builder appends to the
 * shared StringBuilders and advances the column counters _totalCol and nowcols, so this order
 * decides every column position. The public properties then read the builders; in spread mode they
 * add a leading checkbox column and derive the header-merge and column-setup scripts from the
 * headers and codes.
 */
using System;
using System.Text;
using System.Data;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;


namespace Kingdee.HR_SLWeb.SLSystem
{
	/// <summary>
	/// Summary description for SLHistoryTitleAndSql.
	/// </summary>
	public class SLHistoryTitleAndSql :KDBasePage
    {
        private StringBuilder _title1SB;      //第一行标题

        private StringBuilder _title2SB;      //第二行标题

        private StringBuilder _mergeCellSB;   //合并单元脚本

        private StringBuilder _sqlSelectSB;   //拿数sql

        private StringBuilder _fieldSB;       //kdgridview需要的字段

        private StringBuilder _cellTypeSB;    //kdgridview单元格类型

        private StringBuilder _itemTypeSB;    //spread类型

        private int _itemnum;                 //项目个数

        private int _attributenum;            //属性个数

        /// <summary>
        /// Every builder and property branches on this value; only "KDSpread" adds the checkbox
        /// column and the field, cell-type and column-code lists.
        /// </summary>
        private string _controlType;          //选择的列表类型

        private int _itemStartCol;            //项目开始列

        private int _itemEndCol;              //项目结束列

        /// <summary>
        /// Counts the data columns in the select list; the row-number title that leads the first
        /// header row is not counted.
        /// </summary>
        private int _totalCol;                //总列数

        /// <summary>
        /// In spread mode the FCheckBox field is put first, matching the "0 as FCheckBox" column
        /// that SqlSelect adds.
        /// </summary>
        public string FieldText
        {
            get
            {
                string s ="";
                s=_fieldSB.ToString();
                if (s != "")
                {
                    if (_controlType == "KDSpread")
                    {
                        return  "FCheckBox"+"|" +s;
                    }
                    return s;
                }
                else
                    return "";
            }
        }

        /// <summary>
        /// Prefixes the list the same way FieldText does, giving the checkbox column the CheckBox
        /// cell type.
        /// </summary>
        public string CellTypes
        {
            get
            {
                string s = "";
                s = _cellTypeSB.ToString();
                if (s != "")
                {
                    if (_controlType == "KDSpread")
                    {
                        return  "FCheckBox=CheckBox"+"|" + s;
                    }
                    return s;
                }
                else
                    return "";
            }
        }

        /// <summary>
        /// Spread mode adds a constant 0 column named FCheckBox in front, so every row starts
        /// unchecked.
        /// </summary>
        public string SqlSelect
        {
            get
            {
                string s = "";
                s = _sqlSelectSB.ToString();
                if (s!= "")
                {
                    if (_controlType == "KDSpread")
                    {
                        return "0 as FCheckBox,"+s;
                    }
                    return s;
                }
                else
                    return "";
            }

        }
        /// <summary>
        /// Spread mode replaces the first segment, the row-number title, with the localized
        /// selection label and keeps the segment count, so "序号|FID|..." becomes
        /// "&lt;label&gt;|FID|...".
        /// </summary>
        public string HeadFirstRow
        {
            get
            {
                string s = _title1SB.ToString();
                if (s != "")
                {
                    if (_controlType == "KDSpread")
                    {
                        return  Kingdee.ERP.HRMS.Common.HRResource.GetResource("选中","009024037527")+ "|" + s.Substring(s.IndexOf("|",0) + 1);
                    }
                    return s;
                }
                else
                    return "";
            }
        }
        /// <summary>
        /// Returned as built, with no spread adjustment; GetSpreadMergeHeadScript pairs its
        /// segments by index with those of HeadFirstRow.
        /// </summary>
        public string HeadSecondRow
        {
          get
          {
            return _title2SB.ToString();
          }

        }

        /// <summary>
        /// Spread mode builds its script from the two header rows each time the property is read;
        /// other controls get the .Merge.MergeCell lines collected by the builders.
        /// </summary>
        public string MergeCellScript
        {
            get
            {
                if (_controlType == "KDSpread")
                {
                    return  GetSpreadMergeHeadScript();
                }
                return _mergeCellSB.ToString();
            }

        }


#region
        /// <summary>
        /// Turns each code in ItemType into column setup script for the spread; the code at
        /// position i goes to column i+1. Code 1 hides, 2 locks and freezes, 3, 5 and 8 lock, 7
        /// hides and locks, 9 sets a background color, and other codes such as 4 and 6 emit
        /// nothing. Example: "6|1|1|2" hides columns 2 and 3, then locks and freezes column 4.
        /// </summary>
        public string InitSpreadScript
        {
            get
            {
                    StringBuilder sb=null;

                    if (ItemType!="")
                    {
                            sb = new StringBuilder();
                        string[] itemTypes = ItemType.Split('|');
                        if (itemTypes.Length > 0)
                        {
                            for (int i = 0; i < itemTypes.Length; i++)
                            {
                                switch(itemTypes[i])
                                {
                                    case "1":
                                        sb.Append("\nfSp_SetColumnHidden(" + (i + 1).ToString() + ");");
                                        break;
                                    case "2":
                                        sb.Append("\nfSp_SetColumnLocked(" + (i + 1).ToString() + ");");
                                        sb.Append("\nfSp_SetColumnForzen(" + (i + 1).ToString() + ");");
                                        break;
                                    case "3":
                                        sb.Append("\nfSp_SetColumnLocked(" + (i + 1).ToString() + ");");
                                        break;
                                    case "5":
                                        sb.Append("\nfSp_SetColumnLocked(" + (i + 1).ToString() + ");");
                                        break;
                                    case "7":
                                        sb.Append("\nfSp_SetColumnHidden(" + (i + 1).ToString() + ");");
                                        sb.Append("\nfSp_SetColumnLocked(" + (i + 1).ToString() + ");");
                                        break;
                                    case "8":
                                        sb.Append("\nfSp_SetColumnLocked(" + (i + 1).ToString() + ");");
                                        break;
                                    case "9":
                                        // Code 9 selects the column through Col before setting
                                        // BackColor, so the color applies to that column.
                                        sb.Append("\ntheForm.KDSpread1.Col =" + (i + 1) + ";");
                                        sb.Append("\ntheForm.KDSpread1.BackColor = 16777200;");
                                        break;
                                }
                            }
                            return sb.ToString();
                        }
                        return "";
                     }
                    return "";   
                }
                
            }
#endregion
        /// <summary>
        /// The leading "6" is the code for the checkbox column and keeps the codes in step with
        /// FieldText; code 6 produces no script in InitSpreadScript.
        /// </summary>
        public string ItemType
        {
            get
            {
                return "6" + "|" + _itemTypeSB.ToString();
            }
        }
        /// <summary>
        /// Spread mode counts the extra checkbox column.
        /// </summary>
        public int ColCount
        {
            get
            {
                if (_controlType == "KDSpread")
                {
                    return _totalCol+1;
                }
                return _totalCol;
            }
        }

        /// <summary>
        /// Both branches add one. Example: six fixed columns and two attributes leave _itemStartCol
        /// at 9, so this returns 10.
        /// </summary>
        public int ItemStartCol
        {
            get
            {
                if (_controlType == "KDSpread")
                {
                    return _itemStartCol + 1;
                }
                return _itemStartCol + 1;
            }
        }

        /// <summary>
        /// Both branches add one to the last item column, which is recorded before any total
        /// columns.
        /// </summary>
        public int ItemEndCol
        {
            get
            {
                if (_controlType == "KDSpread")
                {
                    return _itemEndCol + 1;
                }
                return _itemEndCol + 1;
            }
        }
    
        public SLHistoryTitleAndSql()
        {}
        /// <summary>
        /// Column cursor for the merge script of other controls. MakeAttributeMergeTitle increments
        /// it before its first merge, and each later builder continues from where the previous one
        /// stopped.
        /// </summary>
        private   int nowcols=6;                    //首行非标题字段后的列从7开始
        /// <summary>
        /// Builds only when both tables are given; otherwise the builders stay null and
        /// _controlType stays unset.
        /// </summary>
        public SLHistoryTitleAndSql(DataTable itemdt,DataTable attributedt ,string controlType,string serviceType )
        {
            if (itemdt != null && attributedt != null)
            {
                _controlType = controlType;
                GetSLHistoryTitleAndSql(itemdt, attributedt, controlType,serviceType);
            }
        }

        /// <summary>
        /// The StringBuilders are created only on the first call. A second call on the same
        /// instance appends to the existing content and keeps counting from the current _totalCol
        /// and nowcols. Returns the header rows, merge script, select list and field list joined by
        /// "~@", without the checkbox additions that the properties make.
        /// </summary>
        public string GetSLHistoryTitleAndSql(DataTable itemdt, DataTable attributedt, string controlType,string serviceType)
        {
            // Set before the builders run, since some of them branch on this field and others on
            // the parameter.
            _controlType = controlType;
            if (_title1SB == null)
            {
                _title1SB = new StringBuilder();
                _title2SB = new StringBuilder();
                _mergeCellSB = new StringBuilder();
                _sqlSelectSB = new StringBuilder();
                _fieldSB = new StringBuilder();
                _cellTypeSB = new StringBuilder();
                _itemTypeSB = new StringBuilder();
            }
            _itemnum = itemdt.Rows.Count;
            _attributenum = attributedt.Rows.Count;
            MakeFix1MergeTitle(controlType);
            MakeAttributeMergeTitle(attributedt,controlType);
           
            // Items come after attributes, so _itemStartCol, taken from _totalCol, falls after the
            // fixed and attribute columns.
            MakeItemMergeTitle(itemdt,controlType,serviceType);
            
            MakeFix2MergeTitle(controlType, serviceType);
            string mySql;
            mySql = _title1SB.ToString() + "~@" + _title2SB.ToString() + "~@" +_mergeCellSB.ToString() + "~@" + _sqlSelectSB.ToString() + "~@" + _fieldSB.ToString();
            return mySql;
        }
      
        /// <summary>
        /// Other controls merge header rows 1 and 2 for columns 1 to 7, one per fixed title. The
        /// first header row gets seven titles but the select list only six columns; the extra title
        /// is the leading row-number title. In spread mode the codes 1|1|2|2|5|5 hide FID and
        /// EM_ID, lock and freeze code and name, and lock the organisation and scheme columns.
        /// </summary>
        private void MakeFix1MergeTitle(string controlType)
        {
            if (controlType != "KDSpread")
            {
                for (int i = 1; i <=7; i++)
                {
                    _mergeCellSB.Append(".Merge.MergeCell 1," + i + ",2," + i);
                    _mergeCellSB.Append("\n");
                }
            }
            // Tests the field rather than the parameter; both hold the same value once
            // GetSLHistoryTitleAndSql has set _controlType.
            if (_controlType == "KDSpread")
            {
                _title1SB.Append(HRResource.GetResource("序号|FID|EM_ID|职员代码|职员姓名|组织单元全称|方案名称|","009024037519"));
                _title2SB.Append("|||||||");
                _sqlSelectSB.Append("A.FID as [A.FID],A.EM_ID as [A.EM_ID],C.Code as [C.Code],C.Name as [C.Name],F.FullName as [F.FullName],G.FName as [G.FName]");
                _fieldSB.Append("A.FID|A.EM_ID|C.Code|C.Name|F.FullName|G.FName");
                _cellTypeSB.Append("A.FID|A.EM_ID|C.Code|C.Name|F.FullName|G.FName");
                _itemTypeSB.Append("1|1|2|2|5|5");
                _totalCol = _totalCol + 6;
            }
            else
            {
                _title1SB.Append(HRResource.GetResource("序号|FID|EM_ID|职员代码|职员姓名|组织单元全称|方案名称|","009024037519"));
                _title2SB.Append("|||||||");
                _sqlSelectSB.Append("A.FID as [A.FID],A.EM_ID as [A.EM_ID],C.Code as [C.Code],C.Name as [C.Name],F.FullName as [F.FullName],G.FName as [G.FName]");              
                _totalCol = _totalCol + 6;
            }
        }

        /// <summary>
        /// Adds the salary item columns named by FEmpField, whose value is placed directly into the
        /// SQL text. For "Wage" each item is one column B.&lt;f&gt; aliased [B.&lt;f&gt;_B].
        /// Otherwise each item gets four columns: before (B.&lt;f&gt;_), after (B.&lt;f&gt;),
        /// percent change and increment.
        /// </summary>
        private void MakeItemMergeTitle( DataTable itemdt ,string controlType,string serviceType)
        {
            string fragment = "";
            string itemTitle1 = "";
            string lengSum = "";
            string newSum = "";
            itemTitle1 =HRResource.GetResource("项目.","009024037522");
            // The first item column is the one after all columns counted so far.
            _itemStartCol = _totalCol + 1;
            if (serviceType == "Wage")
            {
                for (int i = 0; i < itemdt.Rows.Count; i++)
                {
                    // Only the culture names en, zh-cht and zh-chs append a first-row title; for
                    // any other name the column is still added, but without a title.
                    switch(base.CultureName.ToLower())
                    {
                        case "en":
                            _title1SB.Append(itemTitle1 + itemdt.Rows[i]["FITEMNAME_EN"] + "|");
                            break;
                        case "zh-cht":
                            _title1SB.Append(itemTitle1 + itemdt.Rows[i]["FITEMNAME_CHT"] + "|");
                            break;
                        case "zh-chs":
                            _title1SB.Append(itemTitle1 + itemdt.Rows[i]["FITEMNAME"] + "|");
                            break;
                    }
                    _title2SB.Append("|");
                    fragment = ",B.{0} as [B.{0}_B]";
                    fragment = String.Format(fragment,itemdt.Rows[i]["FEmpField"]);
                    _sqlSelectSB.Append(fragment);
                    _totalCol++;
                    if (_controlType == "KDSpread")
                    {
                        fragment = "|B.{0}_B";
                        fragment = String.Format(fragment,itemdt.Rows[i]["FEmpField"]);
                        _fieldSB.Append(fragment);
                        fragment = "|B.{0}_B=Float";
                        fragment = String.Format(fragment,itemdt.Rows[i]["FEmpField"]);
                        _cellTypeSB.Append(fragment);
                        _itemTypeSB.Append("|4");
                        // Builds the total expression term by term; each term ends with "+", which
                        // the later "+0" completes.
                        newSum = newSum + "ISNULL(B." + itemdt.Rows[i]["FEmpField"] + ",0)+";
                    }
                    else
                    {
                        // For other controls, a wage item spans both header rows in its own
                        // column.
                        _mergeCellSB.Append(".Merge.MergeCell 1," + nowcols + ",2," + nowcols);
                        _mergeCellSB.Append("\n");
                        nowcols++;
                    }
                }
            }
            else
            {
                for (int i = 0; i < itemdt.Rows.Count; i++)
                {
                    switch(base.CultureName.ToLower())
                    {
                        case "en":
                            _title1SB.Append(itemTitle1 + itemdt.Rows[i]["FITEMNAME_EN"] + "||||");
                            break;
                        case "zh-cht":
                            _title1SB.Append(itemTitle1 + itemdt.Rows[i]["FITEMNAME_CHT"] + "||||");
                            break;
                        case "zh-chs":
                            _title1SB.Append(itemTitle1 + itemdt.Rows[i]["FITEMNAME"] + "||||");
                            break;
                    }
                    _title2SB.Append(HRResource.GetResource("调整前|调整后|增幅（%）|增量|","009024037521"));
                    // Percent change and increment are null when the old value is null or 0, or
                    // when the new value is null. Example: old 200 and new 250 give 25.00 and 50.
                    fragment = ",B.{0}_ as [B.{0}_A],B.{0} as [B.{0}_B],(Case When B.{0}_ is null then null When B.{0}_ = 0 then null When B.{0} is null then null else Cast((ISNULL(B.{0},0)-ISNULL(B.{0}_,0))*100/ISNULL(B.{0}_,1) AS decimal(18,2)) end) AS [B.{0}_C],(Case When B.{0}_ is null then null When B.{0}_ = 0 then null When B.{0} is null then null else ISNULL(B.{0},0)-ISNULL(B.{0}_,0) end) AS [B.{0}_D]";
                    fragment = String.Format(fragment,itemdt.Rows[i]["FEmpField"]);
                    _sqlSelectSB.Append(fragment);
                    _totalCol = _totalCol + 4;
                    if (_controlType == "KDSpread")
                    {
                        fragment = "|B.{0}_A|B.{0}_B|B.{0}_C|B.{0}_D";
                        fragment = String.Format(fragment,itemdt.Rows[i]["FEmpField"]);
                        _fieldSB.Append(fragment);
                        fragment = "|B.{0}_A=Float|B.{0}_B=Float|B.{0}_C=Float|B.{0}_D=Float";
                        fragment = String.Format(fragment,itemdt.Rows[i]["FEmpField"]);
                        _cellTypeSB.Append(fragment);
                        // The before-value column gets code 8 (locked), and the other three get
                        // code 4 (no setup script).
                        _itemTypeSB.Append("|8|4|4|4");
                        lengSum = lengSum + "ISNULL(B." + itemdt.Rows[i]["FEmpField"] + "_,0)+";
                        newSum = newSum + "ISNULL(B." + itemdt.Rows[i]["FEmpField"] + ",0)+";
                    }
                    else
                    {
                        // The item name spans its four subcolumns in header row 1, while row 2
                        // holds the four subtitles.
                        _mergeCellSB.Append(".Merge.MergeCell 1," + nowcols + ",1," + (nowcols +3));
                        _mergeCellSB.Append("\n");
                        nowcols = nowcols + 4;
                    }
                }
            }

            // Recorded before the total columns are added, so the item range excludes them.
            _itemEndCol = _totalCol;
            // Total columns exist only in spread mode.
            if (_controlType == "KDSpread")
            {
                if (serviceType == "Wage")
                {
                    _title1SB.Append(HRResource.GetResource("合计|","009024037535"));
                    _title2SB.Append("|");
                    fragment = ",{0} as [B.SUM_B]";
                    // Example: items F1 and F2 give (ISNULL(B.F1,0)+ISNULL(B.F2,0)++0), where the
                    // last + is a unary plus; with no items the total is (+0).
                    fragment = String.Format(fragment, "(" + newSum + "+0)");
                    _sqlSelectSB.Append(fragment);
                    _fieldSB.Append("|B.SUM_B");
                    _cellTypeSB.Append("|B.SUM_B=Float");
                    // Code 7 makes InitSpreadScript hide and lock the total column.
                    _itemTypeSB.Append("|7");
                    _totalCol++;
                }
                else
                {
                    _title1SB.Append(HRResource.GetResource("合计||||","009024037531"));
                    _title2SB.Append(HRResource.GetResource("调整前|调整后|增幅（%）|增量|","009024037521"));
                    // The summed percent change is computed only when the old total is above 0,
                    // and is 0 otherwise; SUM_D is the new total minus the old total.
                    fragment = ",{0} as [B.SUM_A],{1} as [B.SUM_B],(Case When ({0} IS NULL) then NULL  When {0} > 0 then Cast((ISNULL({1},0)-ISNULL({0},0))*100/ISNULL({0},1) AS decimal(18,2)) else 0 end) as [B.SUM_C],{1}-{0} as [B.SUM_D]";
                    fragment = String.Format(fragment, "(" + lengSum + "+0)", "(" + newSum + "+0)");
                    _sqlSelectSB.Append(fragment);
                    _fieldSB.Append("|B.SUM_A|B.SUM_B|B.SUM_C|B.SUM_D");
                    _cellTypeSB.Append("|B.SUM_A=Float|B.SUM_B=Float|B.SUM_C=Float|B.SUM_D=Float");
                    _itemTypeSB.Append("|7|7|7|7");
                    _totalCol = _totalCol + 4;
                }
            }
        }
        /// <summary>
        /// Adds the trailing change-record columns. Type and reason names are looked up in
        /// hr_base_publiccode through the name column that matches the culture, with FName used for
        /// any other culture.
        /// </summary>
        private void MakeFix2MergeTitle(string controlType,string serviceType)
        {
            string fnameField="FName" ;
            string title1;
            switch(base.CultureName.ToLower())
            {
                case "en":
                    fnameField="FName_EN";
                    break;
                case "zh-cht":
                    fnameField="FName_CHT";
                    break;
                case "zh-chs":
                    fnameField="FName";
                    break;
            }
            // Other controls merge both header rows for six trailing columns, continuing from
            // nowcols.
            if (controlType != "KDSpread")
            {
                for (int i = 0; i < 6; i++)
                {
                    _mergeCellSB.Append(".Merge.MergeCell 1," + nowcols + ",2," + nowcols);
                    _mergeCellSB.Append("\n");
                    nowcols++;
                }
            }
            // The word inserted into the agree-flag title depends on the service type.
            if (serviceType.Equals("Wage"))
            {
                title1 =HRResource.GetResource("定薪","009024037536");
            }
            else
            {
                title1 =HRResource.GetResource("调薪","009024037537");
            }

            // Spread mode adds eight columns: the type and reason IDs get code 1 (hidden), their
            // names code 9 (colored), and the rest code 6 (no setup).
            if (_controlType == "KDSpread")
            {
                _title1SB.Append(string.Format(HRResource.GetResource("变更类型|类型ID|变更原因|变更ID|生效日期|是否同意{0}|批准人|备注|","009024037528"),title1));
                _title2SB.Append("||||||||");
                _sqlSelectSB.Append(", (Select " + fnameField + " From hr_base_publiccode Where FID = B.FRecordType) as " + "[FRecordeType]" +
                                    ",B.FRecordType as [B.FRecordeTypeID]" +
                                    ",(Select " + fnameField + " From hr_base_publiccode Where FID=B.FReason) as [B.FReason]" +
                                    ",B.FReason as [B.FReasonID]" +
                                    ",B.FValidDate as [B.FValidDate]" +
                                    ",B.FCheckUser as [B.FCheckUser]" +
                                    ",B.FIsAgree as [B.FISAgree]" +
                                    ",B.FRemark as [B.FRemark]");
                _fieldSB.Append("|FRecordeType|B.FRecordeTypeID|B.FReason|B.FReasonID|B.FValidDate|B.FIsAgree|B.FCheckUser|B.FRemark");
                _itemTypeSB.Append("|9|1|9|1|6|6|6|6");
                _cellTypeSB.Append("|FRecordeType|B.FRecordeTypeID|B.FReason|B.FReasonID|B.FValidDate=Date|B.FIsAgree=CheckBox|B.FCheckUser|B.FRemark");
                _totalCol = _totalCol + 8;
            }
            else if(controlType == "Ledger2")
            {
                _title1SB.Append(string.Format(HRResource.GetResource("变更类型|变更原因|生效日期|是否同意{0}|批准人|备注|","009024037532"),title1));
                _title2SB.Append("||||||");
                _sqlSelectSB.Append(", (Select " + fnameField + " From hr_base_publiccode Where FID = B.FRecordType) as " + "[FRecordeType]" +
                                     ",(Select " + fnameField + " From hr_base_publiccode Where FID=B.FReason) as [B.FReason]" +
                                     ",B.FValidDate as [B.FValidDate]" +
                                     ",Case B.FIsAgree " +
                                     "When " +" 1 Then '" + HRResource.GetResource("是","009024037533") +"'"+
                                     " Else " + "'" + HRResource.GetResource("否","009024037534") + "'" + " end as [B.FISAgree]" +
                                     ",B.FCheckUser as [B.FCheckUser]" +
                                     ",B.FRemark as [B.FRemark]");
                _totalCol = _totalCol + 6;
            }
            else
            {
                // Other controls show a status text for FStatus values 1 to 6 and an empty string
                // for any other value.
                _title1SB.Append(HRResource.GetResource("变更类型|变更原因|生效日期|批准人|状态|备注|","009024037520"));
                _title2SB.Append("||||||");
                _sqlSelectSB.Append(", (Select " + fnameField + " From hr_base_publiccode Where FID = B.FRecordType) as " + "[FRecordeType]" +
                                    ",(Select " + fnameField + " From hr_base_publiccode Where FID=B.FReason) as [B.FReason]" +
                                    ",B.FValidDate as [B.FValidDate]" +
                                    ",B.FCheckUser as [B.FCheckUser]" +
                                    ",(" +
                                    "Case " +
                                    "When B.FStatus = 1 Then " +"'" +HRResource.GetResource("计划","009024037524")+ "' " +
                                    "When B.FStatus = 2 Then " +"'"+HRResource.GetResource("审批中","009024037525")+ "' "+
                                    "When B.FStatus = 3 Then " +"'"+HRResource.GetResource("终止","009024037526")+"' "+
                                    "When B.FStatus = 4 Then " +"'"+HRResource.GetResource("未启用","009024037490")+"' "+
                                    "When B.FStatus = 5 Then " +"'"+HRResource.GetResource("启用","009024037465")+"' "+
                                    "When B.FStatus = 6 Then " +"'"+HRResource.GetResource("禁用","009024037467")+"' "+
                                    "Else '' End" +
                                    ") as FStatus" +
                                    ",B.FRemark as [B.FRemark]" +
                                    ",B.FEnabledDate as [B.FEnabledDate]");
                _totalCol = _totalCol + 6;

            }
        }

        /// <summary>
        /// Adds one column per attribute row as A.[SqlFieldName], with code 3 (locked) in spread
        /// mode. The loop makes one extra pass that adds no column but still writes a merge for
        /// other controls. Example: two attributes with nowcols at 6 write merges for columns 7, 8
        /// and 9 and leave nowcols at 10.
        /// </summary>
        private void MakeAttributeMergeTitle(DataTable attributedt,string controlType)
        {
            String itemTitle2 = HRResource.GetResource("属性.","009024037523");
            nowcols++;
            for (int i = 0; i <= attributedt.Rows.Count; i++)
            {
                if (i < attributedt.Rows.Count)
                {
                    _totalCol++;
                    switch(base.CultureName.ToLower())
                    {
                        case "en":
                            _title1SB.Append(itemTitle2 + attributedt.Rows[i]["FFieldName_EN"] + "|");
                            break;
                        case "zh-cht":
                            _title1SB.Append(itemTitle2 + attributedt.Rows[i]["FFieldName_CHT"] + "|");
                            break;
                        case "zh-chs":
                            _title1SB.Append(itemTitle2 + attributedt.Rows[i]["FFieldName"] + "|");
                            break;
                    }
                    if (_controlType == "KDSpread")
                    {
                        _title2SB.Append("|");
                        _sqlSelectSB.Append(",A.[" + attributedt.Rows[i]["SqlFieldName"] + "] as [A."+attributedt.Rows[i]["SqlFieldName"] + "]");
                        _fieldSB.Append("|A."+attributedt.Rows[i]["SqlFieldName"]);
                        _itemTypeSB.Append("|3");
                        _cellTypeSB.Append("|A."+attributedt.Rows[i]["SqlFieldName"]);
                    }
                    else
                    {
                        _title2SB.Append("|");
                        _sqlSelectSB.Append(",A.[" + attributedt.Rows[i]["SqlFieldName"] + "] as [A."+attributedt.Rows[i]["SqlFieldName"] + "]");
                    }
                }
                if (controlType != "KDSpread")
                {
                    _mergeCellSB.Append(".Merge.MergeCell 1," + nowcols + ",2," + nowcols);
                    _mergeCellSB.Append("\n");
                    nowcols++; //合并字段的结束个数一直存在一个变量中
                }
            }
        }
        /// <summary>
        /// Runs only when both header rows are non-empty and the first row has no more segments
        /// than the second. Column 0 spans both header rows, and title segment i maps to column
        /// i+1. If the second-row text is empty, that column spans both rows. Otherwise the
        /// second-row text goes into that column and into each following column whose first-row
        /// text is empty, and the first row is spanned across all of them.
        /// </summary>
        private string GetSpreadMergeHeadScript()
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (HeadFirstRow != "" && HeadSecondRow != "")
            {
                string[] rows1 = HeadFirstRow.Split('|');
                string[] rows2 = HeadSecondRow.Split('|');
                if (rows1.Length <= rows2.Length)
                {
                    sb.Append("\ndocument.all('KDSpread1').ColHeaderRows=2;");
                    sb.Append("\ndocument.all('KDSpread1').AddCellSpan(0,0,1,2);");
                    for (int i = 0; i < rows1.Length; i++)
                    {
                        int m = i;
                        if (rows2[i] == "")
                        {
                            sb.Append("\ndocument.all('KDSpread1').AddCellSpan(" + (i + 1).ToString() + ",0,1,2);");
                            m++;
                        }
                        else
                        {
                            m++;
                            int n = 1;
                            sb.Append("\ndocument.all('KDSpread1').Col=" + (i + 1).ToString() + ";");
                            sb.Append("\ndocument.all('KDSpread1').Row=-999;");
                            sb.Append("\ndocument.all('KDSpread1').Text='" + rows2[i] + "';");
                            // Example: "Item.X||||" over "before|after|percent|increment" writes
                            // four subtitles and gives n = 4, so the call is
                            // AddCellSpan(i+1,0,4,1).
                            while (m < rows1.Length && rows1[m] == "")
                            {
                                sb.Append("\ndocument.all('KDSpread1').Col=" + (m + 1).ToString() + ";");
                                sb.Append("\ndocument.all('KDSpread1').Row=-999;");
                                sb.Append("\ndocument.all('KDSpread1').Text='" + rows2[m] + "';");
                                n++;
                                m++;
                            }
                            sb.Append("\ndocument.all('KDSpread1').AddCellSpan(" + (i + 1).ToString() + ",0," + n.ToString() + ",1);");
                        }
                        // Moves i past the columns just handled; the loop's i++ then lands on m.
                        i = m - 1;
                    }
                    return sb.ToString();
                }
                else
                    return "";
            }
            else
                return "";
        }
    }
}
