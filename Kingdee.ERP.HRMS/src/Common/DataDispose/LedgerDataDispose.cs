/*
 * Turns a nested XML field description into a multi-row grid header, then writes a DataTable and
 * that header into a script block. LoadXml walks the field elements once. Each element's depth
 * below the root is a header row and each leaf is a column. It stores the header text, per-leaf
 * widths and alignments and a list of horizontal and vertical merges on the object. Parking later
 * reads those stored settings, adds one row per DataTable row and emits everything as statements
 * inside a JavaScript string. LoadXml or the property setters must run before Parking for the
 * header to match; otherwise Parking falls back to column names under a one-row header.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Data;
using System.IO;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.Common.DataDispose
{
    /// <summary>
    /// 解析流水帐外部XML格式
    /// 格式范例：
    /// <root>
    ///     <field name="日期" database="Number" align="L" width="60" datatype="Int32">
    ///     <field name="全部" align="L">
    ///         <field name="科目" align="L">
    ///             <field name="会计科目" database="AccountName" align="L"/>
    ///             <field name="代码" database="Number" align="L" width="80"/>
    ///         </field>
    ///         <field name="摘要" database="Discription" align="L"/>
    ///         <field name="月份" database="Period" align="C" width="40"/>
    ///         <field name="年份" database="PeriodYear" align="C" width="50"/>
    ///         <field name="凭证号" database="VoucherGroupNo" align="C" width="40" datatype="Int32"/>
    ///         <field name="借方" database="Debit" align="C" width="80"/>
    ///         <field name="贷方" database="Credit" align="C" width="80"/>
    ///     </field>
    /// </root>
    /// </summary>
    public class LedgerDataDispose
    {
        static LedgerDataDispose _instance;
        public LedgerDataDispose()
        { 

        }
        /// <summary>
        /// Hands out one shared object, created on first access, so header settings loaded through
        /// it stay there for later Parking calls; the constructor stays public, so separate
        /// instances can also exist.
        /// </summary>
        public static LedgerDataDispose Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LedgerDataDispose();
                }
                return _instance;
            }
        }
        #region 参数
        /// <summary>
        /// One "database|align|width|datatype" string per leaf column, in column order.
        /// </summary>
        ArrayList _FieldArray = null;
        /// <summary>
        /// Header rows separated by "\n", with every cell followed by "|".
        /// </summary>
        string _ColHead = "";
        string _ColWidth = "";
        /// <summary>
        /// Alignment codes joined by "|": 0 for L, 1 for R, 2 for anything else.
        /// </summary>
        string _ColAlign = "";
        /// <summary>
        /// Merges joined by ";", each "row,col,X,span" for a horizontal span or "row,col,Y,span"
        /// for a vertical one.
        /// </summary>
        string _ColMerge = "";
        int _FixRowCount = 1;
        /// <summary>
        /// Defaults until LoadXml runs; Parking takes its column count from the DataTable and never
        /// reads this field.
        /// </summary>
        int _ColCount = 3;
        /// <summary>
        /// Goes between the generated statements in place of semicolons.
        /// </summary>
        string _splitString="~|$";
        #endregion

        #region 属性方法
        public int FixRowCount
        {
            set { _FixRowCount = value; }
            get { return _FixRowCount; }
        }
        public int ColCount
        {
            set { _ColCount = value; }
            get { return _ColCount; }
        }
        public ArrayList FieldArray
        {
            set{ _FieldArray=value;}
            get{ return _FieldArray;}
        }
        public string ColHead
        {
            set { _ColHead = value; }
            get { return _ColHead; }
        }
        public string ColMerge
        {
            set { _ColMerge = value; }
            get { return _ColMerge; }
        }
        public string ColWidth
        {
            set { _ColWidth = value; }
            get { return _ColWidth; }
        }
        public string ColAlign
        {
            set { _ColAlign = value; }
            get { return _ColAlign; }
        }
        #endregion

        /// <summary>
        /// 序列化为字符串
        /// </summary>
        public string Parking(DataTable dt)
        {
            string res = "";
            StringBuilder rs = new StringBuilder();
            rs.Append("<script language=javascript>");
            // The outer layer is a double-quoted JavaScript string assigned to ldgdata; each value
            // inside it is single-quoted, which is why every text goes through EncodeScriptText.
            rs.Append(string.Format("var ldgdata=\"var dict=new Object(){0} document.dict=dict{0} dict.rowdata=new Array(){0}dict.rowid=new Array(){0}dict.rowDetail=new Array(){0}", _splitString));
            //生成表头

            string[] aryTitle = _ColHead.Split('\n');
            // A header line that is blank or absent is replaced by the DataTable column names,
            // each followed by "|"; a non-empty line is written as is, because LoadXml already
            // ends each cell with "|".
            for (int k = 0; k < _FixRowCount; k++)
            {
                rs.Append("dict.rowdata[" + k.ToString() + "]='");
                if (aryTitle.Length > k)
                {
                    if (aryTitle[k].Trim().Length == 0)
                    {
                        for (int m = 0; m < dt.Columns.Count; m++)
                        {
                            rs.Append(EncodeScriptText(dt.Columns[m].ColumnName));//这里关键不能修改
                            rs.Append("|");
                        }
                    }
                    else
                    {
                        rs.Append(EncodeScriptText(aryTitle[k]));
                    }
                }
                else
                {
                    for (int p = 0; p < dt.Columns.Count; p++)
                    {
                        rs.Append(EncodeScriptText(dt.Columns[p].ColumnName));
                        rs.Append("|");
                    }
                }
                rs.Append("'" + _splitString);
            }

            //生成项
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                // Data rows are numbered after the header rows, e.g. with FixRowCount 2 the first
                // data row becomes dict.rowdata[2].
                rs.Append("dict.rowdata[");
                rs.Append((i + _FixRowCount).ToString());
                rs.Append("]='");
                for (int j = 0; j <= dt.Columns.Count - 1; j++)
                {
                    rs.Append(EncodeScriptText(FormatValue(dt, i, j)));
                    rs.Append("|");
                }
                rs.Append("'" + _splitString);
            }
            // facerows counts header rows plus data rows.
            rs.Append("dict.facerows=");
            rs.Append((dt.Rows.Count + _FixRowCount).ToString());
            rs.Append(_splitString + "dict.facecols=");
            rs.Append(dt.Columns.Count.ToString());
            rs.Append(_splitString);

            rs.Append("dict.ColWidth='");
            rs.Append(EncodeScriptText(_ColWidth));
            rs.Append("'" + _splitString);
            rs.Append("dict.ColMerge='");
            rs.Append(EncodeScriptText(_ColMerge));
            rs.Append("'" + _splitString);
            rs.Append("dict.FixRowCount='");
            // Written as a quoted number and not encoded, since it is an int.
            rs.Append(_FixRowCount);
            rs.Append("'" + _splitString);
            rs.Append("dict.ColAlign='");
            rs.Append(EncodeScriptText(_ColAlign));
            rs.Append("'");

            rs.Append("\";</script>");
            res = rs.ToString();
            rs = null;
            return res;
        }

        /// <summary>
        /// 将文本编码为可嵌入两层脚本字符串的形式
        /// </summary>
        private static string EncodeScriptText(string s)
        {
            // Null becomes "", and an empty string is returned unchanged.
            if (string.IsNullOrEmpty(s))
                return s ?? "";
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (c == '\'' || c == '\\' || c == '"' || c == '<' || c == '>' || c == '&'
                    || c < ' ' || c == '\u2028' || c == '\u2029')
                {
                    sb.Append("\\\\u").Append(((int)c).ToString("x4"));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        public void LoadXml(XmlDocument doc)
        {
            // The document is re-read as text so that each element's Depth is available;
            // resolution of external resources is switched off.
            XmlTextReader reader = new XmlTextReader(new StringReader(doc.OuterXml));
            reader.XmlResolver = null;
            // row is the deepest header row seen, col the current leaf column, and preCol,
            // preDepth and preFmt describe the previous element (-1 and "" before any).
            int row=0;
            int col=0;
            int preCol=-1;
            int preDepth=-1;
            string preFmt = "";
            //放所有的单元格
            Hashtable ht = new Hashtable();
            //放单元格的值
            ArrayList alValue=new ArrayList();
            //放下标：[row]|[column] -> index of al
            Hashtable htRC = new Hashtable();
            //放Y保存的arraylist
            ArrayList alCacheYMerge = new ArrayList();
            // Filled by AdjustMergeY from alCacheYMerge after the walk.
            ArrayList alYMerge = new ArrayList();
            //放X保存的arraylist
            ArrayList alXMerge = new ArrayList();
            //放用于合并属性的格式
            ArrayList alFmt = new ArrayList();

            // Only start elements below the root count; a self-closing element is read once as an
            // Element.
            while (reader.Read())
            {
                int depth = reader.Depth;
                if (reader.NodeType == XmlNodeType.Element &&
                    depth > 0)
                {
                    // The root has depth 0, so first-level fields land in header row 0.
                    int newDepth = depth - 1;
                    //到了新的一级的时候
                    if (newDepth <= preDepth)
                    {
                        // A new element no deeper than the previous one means the previous one had
                        // no children, so it is a leaf: it becomes a vertical-merge candidate and
                        // its format the next entry in alFmt.
                        alCacheYMerge.Add(string.Format("{0},{1},Y", preDepth.ToString(), preCol.ToString()));
                        alFmt.Add(preFmt);
                        // Rows below that leaf lie inside its vertical span; moving their marker
                        // in ht to col keeps the next cell in those rows from being read as a
                        // horizontal span. Example: B(0,0) B1(1,0) B2(1,1) A(0,2) C(0,3) C1(1,3):
                        // without this, C1 at col 3 against marker 1 would yield "1,1,X,2".
                        for (int i = preDepth + 1; i < row + 1; i++)
                        {
                            MakeXMerge(ht, alCacheYMerge, alXMerge, i, col);
                        }
                        col++;
                    }
                    int newCol = col;
                    // alValue.Add returns the new index, stored under "row|col"; the header text
                    // comes from the "value" attribute.
                    htRC.Add(string.Format("{0}|{1}",newDepth.ToString(),newCol.ToString()),
                        alValue.Add(reader["value"]));

                    if (newDepth > row)
                    {
                        row = newDepth;
                    }
                    // Registers the cell in its row; a gap over 1 since that row's previous cell
                    // closes a horizontal span.
                    MakeXMerge(ht, alCacheYMerge, alXMerge, newDepth, newCol);
                    preCol = newCol;
                    preDepth = newDepth;

                    // A missing attribute adds an empty piece, so the string always has four
                    // "|"-separated parts.
                    preFmt = reader.GetAttribute("database");
                    preFmt = preFmt + "|" + reader.GetAttribute("align");
                    preFmt = preFmt + "|" + reader.GetAttribute("width");
                    preFmt = preFmt + "|" + reader.GetAttribute("datatype");

                }
            }
            //补尾巴
            //最后一个
            alCacheYMerge.Add(string.Format("{0},{1},Y", preDepth.ToString(), preCol.ToString()));
            alFmt.Add(preFmt);
            // Closes the last leaf: rows down to its depth measure against col+1, the position
            // after the last column, which ends pending spans of its ancestors; deeper rows
            // measure against col because the last column covers them vertically.
            for (int i = 0; i < row + 1; i++)
            {
                if (i < preDepth + 1)
                {
                    MakeXMerge(ht, alCacheYMerge, alXMerge, i, col + 1);
                }
                else
                {
                    MakeXMerge(ht, alCacheYMerge, alXMerge, i, col);
                }
            }
            // Example: leaf A, then B with children B1 and B2 gives FixRowCount 2, ColCount 3,
            // ColHead "A|B||\n|B1|B2|" and ColMerge "0,1,X,2;0,0,Y,2;1,1,Y,1;1,2,Y,1".
            alYMerge = AdjustMergeY(alCacheYMerge, row + 1);
            alXMerge.AddRange(alYMerge);

            // row is the zero-based deepest level and col the index of the last leaf, hence the
            // +1.
            FixRowCount = row + 1;
            ColCount = col + 1;
            FieldArray = alFmt;

            // construct col head string
            string colHead = "";
            for (int rr = 0; rr < FixRowCount; rr++)
            {
                if (colHead.Length > 0)
                {
                    colHead += "\n";
                }
                for (int cc = 0; cc < ColCount; cc++)
                {
                    string k = string.Format("{0}|{1}", rr, cc);
                    string val = "";
                    if (htRC.ContainsKey(k))
                    {
                        // A missing "value" attribute was stored as null and converts to "".
                        val = Convert.ToString(alValue[(int)htRC[k]]);
                    }
                    // Separator and quote characters are removed so a header value cannot split a
                    // cell or a row.
                    colHead += val.Replace("|", "").Replace("\n", "").Replace("\r", "").Replace("\"", "") + "|";
                }
            }

            // construct col width and col align string
            string colWidth = "";
            string colAlign = "";
            // alFmt holds only leaves in column order, so widths and alignments line up with
            // columns.
            foreach (string item in alFmt)
            {
                string[] arrfmt = item.Split('|');
                string w = arrfmt[2];
                string a = arrfmt[1].ToUpper();
                if (colWidth.Length > 0)
                {
                    colAlign += "|";
                    colWidth += "|";
                }
                if (a == "L")
                {
                    a = "0";
                }
                else if (a == "R")
                {
                    a = "1";
                }
                else
                {
                    a = "2";
                }
                colAlign += a;
                colWidth += w;
            }

            ColHead = colHead;
            ColWidth = colWidth;
            ColAlign = colAlign;
            ColMerge = MergeHeadArrayList(alXMerge);
        }//idx:row col:col

        /// <summary>
        /// ht maps a header row to the column of the last cell registered in it. A delta over 1
        /// means that cell spans delta columns: lastCol 1 and col 3 give "0,1,X,2".
        /// </summary>
        void MakeXMerge(Hashtable ht, ArrayList alYMerge, ArrayList alXMerge, int row, int nowCol)
        {
            int idx = row;
            int col = nowCol;
            if (ht.ContainsKey(idx))
            {
                int lastCol = (int)ht[idx];
                int delta = col - lastCol;
                if (delta > 1)
                {
                    alXMerge.Add(string.Format("{0},{1},X,{2}",
                        idx.ToString(), lastCol.ToString(), delta.ToString()));
                }
            }
            ht[idx] = col;
        }

        /// <summary>
        /// Turns each "depth,col,Y" into "depth,col,Y,span" with span the rows left down to the
        /// bottom: depthLegth 2 gives "0,0,Y,2" and, for a bottom-row leaf, "1,1,Y,1"; entries at
        /// or below depthLegth are dropped.
        /// </summary>
        ArrayList AdjustMergeY(ArrayList al, int depthLegth)
        {
            ArrayList ret = new ArrayList();
            foreach (object o in al)
            {
                string txt = (string)o;
                string[] items = txt.Split(',');
                int row = int.Parse(items[0]);
                if (depthLegth > row)
                {
                    int delta = depthLegth - row;
                    ret.Add(o.ToString() + "," + delta.ToString());
                }
            }
            return ret;
        }
        string MergeHeadArrayList(ArrayList al)
        {
            string res = "";
            foreach (object o in al)
            {
                if (res.Length > 0)
                {
                    res += ";";
                }
                res += o.ToString();
            }
            return res;
        }

        /// <summary>
        /// Any exception, such as a failed cast, yields "".
        /// </summary>
        private string FormatValue(DataTable dt, int Row, int Col)
        {
            string sOut = "";
            try
            {
                // Empty DataTable cells hold DBNull rather than null, so they pass this check and
                // rely on the cast failures or ToString below.
                object o = dt.Rows[Row][Col];
                if (o == null)
                    return "";
                string colName;
                colName = dt.Columns[Col].ColumnName;
                string strType = dt.Columns[Col].DataType.ToString();
                switch (strType)
                {
                    case "System.DateTime":
                        sOut = ((DateTime)o).ToShortDateString();
                        break;
                    case "System.Decimal":
                        // Rounds to four places, e.g. 12.345678 becomes 12.3457.
                        sOut = decimal.Round((decimal)o, 4).ToString();
                        break;
                    case "System.Boolean":
                        try
                        {
                            bool b = (bool)o;
                            if (b)
                            {
                                sOut = HRResource.GetResource("是", "009014026497");
                            }
                            else
                            {
                                sOut = HRResource.GetResource("否", "009014026498");
                            }
                        }
                        catch (Exception)
                        {
                            // Reached when the cast fails, e.g. for DBNull, which prints as "".
                            sOut = o.ToString();
                        }
                        break;
                    default:
                        // Separator, quote and line-break characters are stripped so the value
                        // stays within its cell.
                        sOut = o.ToString().Replace("|", "").Replace("\"", "").Replace("\n", "").Replace("\r", "");
                        break;
                }
            }
            catch
            {
                sOut = "";
            }
            return sOut;
        }
    }
}
