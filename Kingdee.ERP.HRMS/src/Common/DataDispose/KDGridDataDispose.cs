/*
 * Builds JavaScript source text that describes a client-side grid as a dict object stored on
 * document.dict. The dict holds a celldata array of per-cell objects plus facerows, facecols,
 * ColWidth and ColAlign settings. Each public method walks a KDGridCellCollection by index and
 * writes one block of property assignments per cell. ParkingSingle wraps the script in a string
 * variable, ldgdata, built by repeated appends, so cell text is escaped twice. ParkingSingleEx
 * writes the same two-column layout as plain statements escaped once, and ParkingMatrixData places
 * cells at their own indexes with grid size, widths and aligns taken from the collection. No
 * method reads or changes instance fields, so the three can be called in any order.
 */
using System;
using System.Text;
using System.Web;

namespace Kingdee.ERP.HRMS.Common.DataDispose
{
    public class KDGridDataDispose
    {
        /// <summary>
        /// Plain stored texts with empty-string defaults, so the getters return "" rather than null
        /// until a caller sets them.
        /// </summary>
        private string _ColHead = "";
        private string _ColWidth = "";
        private string _ColAlign = "";
        public string ColHead
        {
            get { return _ColHead; }
            set { _ColHead = value; }
        }
        public string ColWidth
        {
            get { return _ColWidth; }
            set { _ColWidth = value; }
        }
        public string ColAlign
        {
            get { return _ColAlign; }
            set { _ColAlign = value; }
        }
        public KDGridDataDispose()
        {
        }
        /// <summary>
        /// Escapes a value for one single-quoted JavaScript literal. A null value becomes an empty
        /// string.
        /// </summary>
        private static string ToJsString(object value)
        {
            // The one-argument overload adds no surrounding quotes, so each caller writes the
            // quote characters itself; single and double quotes are both escaped, so the result
            // fits inside either kind of literal.
            return HttpUtility.JavaScriptStringEncode(Convert.ToString(value));
        }
        /// <summary>
        /// Escapes twice, for text inside a quoted literal that is itself inside another literal
        /// and is therefore unescaped twice. O'Brien becomes O\\\'Brien here, then O\'Brien inside
        /// ldgdata, then O'Brien when that text runs.
        /// </summary>
        private static string ToNestedJsString(object value)
        {
            // The outer pass escapes the backslashes that the inner pass added, which is what lets
            // the text survive being unescaped once as part of ldgdata and again when that text
            // runs.
            return HttpUtility.JavaScriptStringEncode(ToJsString(value));
        }
        /// <summary>
        /// 单列表方式KD表格数据处理
        /// </summary>
        /// <param name="KDCelCol">KD表格数据</param>
        /// <returns>处理后的数据</returns>
        public string ParkingSingle(KDGridCellCollection KDCelCol)
        {
            string Parking = "";
            StringBuilder mytemp = new StringBuilder();
            // The whole script opens as a double-quoted literal, so nothing here runs when this
            // output is evaluated; the text held in ldgdata has to be run in turn before dict
            // exists.
            mytemp.Append("var ldgdata=\"var dict=new Object(); document.dict=dict; dict.celldata=new Array();");
            mytemp.Append("dict.celldata[0]=new Object();	");
            // The resource text is inserted as it stands, unlike cell values, so it has to contain
            // no quote or backslash to keep both the single-quoted and the enclosing double-quoted
            // literal intact.
            mytemp.Append("dict.celldata[0].value = '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("项目名称", "009014026495") + "';	");
            mytemp.Append("dict.celldata[0].RW = 1;	");
            mytemp.Append("dict.celldata[0].FType = CT_EDIT;	");
            mytemp.Append("dict.celldata[0].Row = 1;	");
            mytemp.Append("dict.celldata[0].Col = 1;	");
            mytemp.Append("dict.celldata[0].Align = LEFT_CENTER;	");
            mytemp.Append("dict.celldata[0].Text = '';	");
            // Every chunk closes the ldgdata literal and ends its statement, so each output line
            // is a complete ldgdata+= append.
            mytemp.Append("\";	\n");
            mytemp.Append("ldgdata+=\"");
            mytemp.Append("dict.celldata[1]=new Object();	");
            mytemp.Append("dict.celldata[1].value = '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("项目值", "009014026496") + "';	");
            mytemp.Append("dict.celldata[1].RW = 1;	");
            mytemp.Append("dict.celldata[1].FType = CT_EDIT;	");
            mytemp.Append("dict.celldata[1].Row = 1;	");
            mytemp.Append("dict.celldata[1].Col = 2;	");
            mytemp.Append("dict.celldata[1].Align = RIGHT_CENTER;	");
            mytemp.Append("dict.celldata[1].Text = '';	");
            mytemp.Append("\";	\n");
            // Data cell i goes to celldata[i+2] because slots 0 and 1 hold the headers.
            for (int i = 0; i < KDCelCol.Count; i++)
            {
                // Each property becomes its own short ldgdata+= statement, thirteen per cell, so 3
                // cells add 39 lines between the two header chunks and the closing chunk.
                mytemp.Append("ldgdata+=\"");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "]=new Object();	");
                mytemp.Append("\";	\n");
                mytemp.Append("ldgdata+=\"");
                // Value goes to the escaper as an object, so a null Value is written as an empty
                // literal ''.
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].value = '" + ToNestedJsString(KDCelCol[i].Value) + "';	");
                mytemp.Append("\";	\n");
                mytemp.Append("ldgdata+=\"");
                // RW, FType, Row, Col and Align are written unquoted, so their text must be a
                // number or a name the page defines, as CT_EDIT and LEFT_CENTER are.
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].RW = " + KDCelCol[i].RW.ToString() + ";	");
                mytemp.Append("\";	\n");
                mytemp.Append("ldgdata+=\"");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].FType = " + KDCelCol[i].FType.ToString() + " ;	");
                mytemp.Append("\";	\n");
                mytemp.Append("ldgdata+=\"");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].Row = " + KDCelCol[i].Row.ToString() + ";	");
                mytemp.Append("\";	\n");
                mytemp.Append("ldgdata+=\"");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].Col = " + KDCelCol[i].Col.ToString() + ";	");
                mytemp.Append("\";	\n");
                mytemp.Append("ldgdata+=\"");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].Align = " + KDCelCol[i].Align.ToString() + ";");
                mytemp.Append("\";	\n");
                mytemp.Append("ldgdata+=\"");
                // FieldName and the text fields below are converted with ToString on the member
                // before escaping, unlike Value, which is handed over as an object.
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].FieldName = '" + ToNestedJsString(KDCelCol[i].FieldName.ToString()) + "';");
                mytemp.Append("\";	\n");
                mytemp.Append("ldgdata+=\"");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].Text ='" + ToNestedJsString(KDCelCol[i].Text.ToString()) + "';");
                mytemp.Append("\";	\n");
                mytemp.Append("ldgdata+=\"");
                // FDigit, FMaxLen, FMax and FMin are quoted, so the page receives them as text
                // even when numeric; a digit count of 2 arrives as '2', not 2.
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].FDigit ='" + ToNestedJsString(KDCelCol[i].FDigit.ToString()) + "';");
                mytemp.Append("\";	\n");
                mytemp.Append("ldgdata+=\"");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].FMaxLen ='" + ToNestedJsString(KDCelCol[i].FMaxLen.ToString()) + "';");
                mytemp.Append("\";	\n");
                mytemp.Append("ldgdata+=\"");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].FMax ='" + ToNestedJsString(KDCelCol[i].FMax.ToString()) + "';");
                mytemp.Append("\";	\n");
                mytemp.Append("ldgdata+=\"");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].FMin ='" + ToNestedJsString(KDCelCol[i].FMin.ToString()) + "';");
                mytemp.Append("\";	\n");
            }
            // The closing chunk holds the grid-level settings; they come after every cell, so the
            // script builds celldata before giving the grid its size.
            mytemp.Append("ldgdata+=\"");
            mytemp.Append("dict.facerows=");
            // Two cells per row plus the header row, using integer division: 6 cells give 4 rows,
            // and 5 cells give 3.
            mytemp.Append((KDCelCol.Count / 2 + 1).ToString());
            mytemp.Append(";	dict.facecols=");
            // Fixed at two columns because every single-list row is one name cell and one value
            // cell, as the two header cells show.
            mytemp.Append((2).ToString());
            mytemp.Append(";	");
            mytemp.Append("dict.ColWidth='");
            // Widths come from the collection's single-list setting, not from this class's
            // ColWidth property, and are placed inside the quotes without escaping.
            mytemp.Append(KDCelCol.KDGridSingleWidths.ToString());
            mytemp.Append("';	");
            mytemp.Append("dict.ColAlign='");
            // One pipe-terminated align code per column, kept in step with facecols = 2.
            mytemp.Append("0|1|");
            mytemp.Append("';	");
            // This chunk closes the literal and the statement but, unlike the per-property chunks,
            // ends without a newline.
            mytemp.Append("\";	");

            Parking = mytemp.ToString();
            mytemp = null;
            return Parking;
        }
        /// <summary>
        /// 单列表方式KD表格数据处理扩展方式
        /// </summary>
        /// <param name="KDCelCol">KD表格数据</param>
        /// <returns>处理后的数据</returns>
        public string ParkingSingleEx(KDGridCellCollection KDCelCol)
        {
            string Parking = "";
            StringBuilder mytemp = new StringBuilder();
            // Same statements and cell layout as ParkingSingle, but written as direct script
            // rather than wrapped in ldgdata, so the result can run as is and values need only one
            // escape.
            mytemp.Append("var dict=new Object(); document.dict=dict; dict.celldata=new Array();");
            mytemp.Append("dict.celldata[0]=new Object();	");
            // As in ParkingSingle, header text is inserted without escaping and so must hold no
            // single quote or backslash.
            mytemp.Append("dict.celldata[0].value = '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("项目名称", "009014026495") + "';	");
            mytemp.Append("dict.celldata[0].RW = 1;	");
            mytemp.Append("dict.celldata[0].FType = CT_EDIT;	");
            mytemp.Append("dict.celldata[0].Row = 1;	");
            mytemp.Append("dict.celldata[0].Col = 1;	");
            mytemp.Append("dict.celldata[0].Align = LEFT_CENTER;	");
            mytemp.Append("dict.celldata[0].Text = '';	");
            // Newlines only split the output into lines; every assignment already ends with a
            // semicolon, so the script parses the same without them.
            mytemp.Append("\n");
            mytemp.Append("dict.celldata[1]=new Object();	");
            mytemp.Append("dict.celldata[1].value = '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("项目值", "009014026496") + "';	");
            mytemp.Append("dict.celldata[1].RW = 1;	");
            mytemp.Append("dict.celldata[1].FType = CT_EDIT;	");
            mytemp.Append("dict.celldata[1].Row = 1;	");
            mytemp.Append("dict.celldata[1].Col = 2;	");
            mytemp.Append("dict.celldata[1].Align = RIGHT_CENTER;	");
            mytemp.Append("dict.celldata[1].Text = '';	");
            mytemp.Append("\n");
            for (int i = 0; i < KDCelCol.Count; i++)
            {
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "]=new Object();	");
                mytemp.Append("\n");
                // One escape suffices here because the single-quoted literal is the only layer the
                // text sits in; null Value again becomes ''.
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].value = '" + ToJsString(KDCelCol[i].Value) + "';	");
                mytemp.Append("\n");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].RW = " + KDCelCol[i].RW.ToString() + ";	");
                mytemp.Append("\n");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].FType = " + KDCelCol[i].FType.ToString() + " ;	");
                mytemp.Append("\n");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].Row = " + KDCelCol[i].Row.ToString() + ";	");
                mytemp.Append("\n");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].Col = " + KDCelCol[i].Col.ToString() + ";	");
                mytemp.Append("\n");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].Align = " + KDCelCol[i].Align.ToString() + ";");
                mytemp.Append("\n");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].FieldName = '" + ToJsString(KDCelCol[i].FieldName.ToString()) + "';");
                mytemp.Append("\n");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].Text ='" + ToJsString(KDCelCol[i].Text.ToString()) + "';");
                mytemp.Append("\n");
                // Kept quoted as in ParkingSingle, so the page reads these limits as strings in
                // both forms of the single-list output.
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].FDigit ='" + ToJsString(KDCelCol[i].FDigit.ToString()) + "';");
                mytemp.Append("\n");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].FMaxLen ='" + ToJsString(KDCelCol[i].FMaxLen.ToString()) + "';");
                mytemp.Append("\n");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].FMax ='" + ToJsString(KDCelCol[i].FMax.ToString()) + "';");
                mytemp.Append("\n");
                mytemp.Append("dict.celldata[" + (i + 2).ToString() + "].FMin ='" + ToJsString(KDCelCol[i].FMin.ToString()) + "';");
                mytemp.Append("\n");
            }
            // Same row formula as ParkingSingle: cell count divided by two, rounded down, plus the
            // header row.
            mytemp.Append("dict.facerows=");
            mytemp.Append((KDCelCol.Count / 2 + 1).ToString());
            mytemp.Append(";dict.facecols=");
            mytemp.Append((2).ToString());
            mytemp.Append(";");
            // Same single-list widths as ParkingSingle, inserted without escaping.
            mytemp.Append("dict.ColWidth='");
            mytemp.Append(KDCelCol.KDGridSingleWidths.ToString());
            mytemp.Append("';");
            mytemp.Append("dict.ColAlign='");
            mytemp.Append("0|1|");
            mytemp.Append("';");
            mytemp.Append("\n");
            Parking = mytemp.ToString();
            mytemp = null;
            return Parking;
        }
        /// <summary>
        /// 矩阵方式KD表格数据处理
        /// </summary>
        /// <param name="KDCelCol">KD表格数据</param>
        /// <returns>处理后的数据</returns>
        public string ParkingMatrixData(KDGridCellCollection KDCelCol)
        {
            string Parking = "";
            StringBuilder mytemp = new StringBuilder();
            // Unlike the single-list methods, no header cells are added, so celldata[i] is exactly
            // KDCelCol[i] and Count cells fill indexes 0 to Count-1.
            mytemp.Append("var dict=new Object(); document.dict=dict; dict.celldata=new Array();\n");
            for (int i = 0; i < KDCelCol.Count; i++)
            {
                // Row and Col written below, not the array index, place each cell in the grid, so
                // the collection's own ordering does not decide position.
                mytemp.Append("dict.celldata[" + (i).ToString() + "]=new Object();\n");
                mytemp.Append("dict.celldata[" + (i).ToString() + "].value = '" + ToJsString(KDCelCol[i].Value) + "';\n");
                mytemp.Append("dict.celldata[" + (i).ToString() + "].RW = " + KDCelCol[i].RW.ToString() + ";\n");
                mytemp.Append("dict.celldata[" + (i).ToString() + "].FType = " + KDCelCol[i].FType.ToString() + " ;\n");
                mytemp.Append("dict.celldata[" + (i).ToString() + "].Row = " + KDCelCol[i].Row.ToString() + ";\n");
                mytemp.Append("dict.celldata[" + (i).ToString() + "].Col = " + KDCelCol[i].Col.ToString() + ";\n");
                mytemp.Append("dict.celldata[" + (i).ToString() + "].Align = " + KDCelCol[i].Align.ToString() + ";\n");
                mytemp.Append("dict.celldata[" + (i).ToString() + "].FieldName = '" + ToJsString(KDCelCol[i].FieldName.ToString()) + "';\n");
                mytemp.Append("dict.celldata[" + (i).ToString() + "].Text ='" + ToJsString(KDCelCol[i].Text.ToString()) + "';\n");
                mytemp.Append("dict.celldata[" + (i).ToString() + "].FDigit ='" + ToJsString(KDCelCol[i].FDigit.ToString()) + "';\n");
                mytemp.Append("dict.celldata[" + (i).ToString() + "].FMaxLen ='" + ToJsString(KDCelCol[i].FMaxLen.ToString()) + "';\n");
                mytemp.Append("dict.celldata[" + (i).ToString() + "].FMax ='" + ToJsString(KDCelCol[i].FMax.ToString()) + "';\n");
                mytemp.Append("dict.celldata[" + (i).ToString() + "].FMin ='" + ToJsString(KDCelCol[i].FMin.ToString()) + "';\n");
            }
            // Rows and Cols are read from the collection rather than derived from Count, so 6
            // cells may form 2 rows by 3 columns or 3 by 2 depending on what the collection
            // reports.
            mytemp.Append("dict.facerows=");
            mytemp.Append(KDCelCol.Rows.ToString());
            mytemp.Append(";\ndict.facecols=");
            mytemp.Append(KDCelCol.Cols.ToString());
            mytemp.Append(";\n");
            mytemp.Append("dict.ColWidth='");
            // Widths is written inside the quotes as it stands, with no escaping.
            mytemp.Append(KDCelCol.Widths.ToString());
            mytemp.Append("';\n");
            mytemp.Append("dict.ColAlign='");
            // Aligns goes through the escaper, so a quote or backslash in the align text stays
            // inside the literal.
            mytemp.Append(ToJsString(KDCelCol.Aligns.ToString()));
            mytemp.Append("';\n");
            Parking = mytemp.ToString();
            mytemp = null;
            return Parking;
        }
    }
}
