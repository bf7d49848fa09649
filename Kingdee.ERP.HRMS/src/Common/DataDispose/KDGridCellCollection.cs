/*
 * Turns a DataTable into a flat list of KDGridCell objects, each with a grid row and column, a
 * value and display settings. SetSingleRec lays out only the first data row vertically: one grid
 * row per table column, with the caption in grid column 1 and the value in grid column 2.
 * SetMatrixRec lays out the whole table, with captions in grid row 1 and one grid row per data
 * row. Both read per-column settings from the public string fields, so those fields must be filled
 * before either call. Heads and Widths are '|'-separated lists read by column position. The others
 * are newline-separated name=value lists looked up by column name. The cells are exposed through
 * ICollection and an indexer.
 */
using System;
using System.Data;
using System.Collections;


namespace Kingdee.ERP.HRMS.Common.DataDispose
{
	/// <summary>
	/// KDGridCell 的摘要说明。
	/// </summary>
	public class KDGridCellCollection: ICollection
	{
		public int Rows;
		public int Cols;
    /// <summary>
    /// Holds the KDGridCell items; SetSingleRec replaces this list with a new one, while
    /// SetMatrixRec and Add append to it.
    /// </summary>
    private ArrayList _arrayList = null;
		/// <summary>
		/// Cache of Texts split on '\v', one segment per data row. It is filled by the first
		/// row-based lookup and kept for later calls, so it reflects Texts as it was at that first
		/// split.
		/// </summary>
		private string[] _arrTexts = null;
		
		/// <summary>
		/// Column captions separated by '|', read by the column's position in the DataTable, hidden
		/// columns included.
		/// </summary>
		public string Heads="";
		public string Widths="";
		/// <summary>
		/// Newline-separated ColumnName=value lines. A column is laid out only when its value is
		/// "1" or "2"; a column with no line counts as "2", and the value is also copied into the
		/// value cell's RW.
		/// </summary>
		public string RWs="";
		

		//"100|200|";
		public string  KDGridSingleWidths="100|200|";

		public string Aligns="";
		public string FTypes="";
		public string FListItem="";
		/// <summary>
		/// In SetMatrixRec this holds '\v'-separated segments, one per data row, each a
		/// newline-separated name=value list; SetSingleRec looks the column name up in the whole
		/// string.
		/// </summary>
		public string Texts="";

		public string FDigits="";
		public string FMaxLen="";
		public string FMin="";
		public string FMax="";
		
		
    #region Constructors

		public KDGridCellCollection()
		{
			_arrayList = new ArrayList();
		}

    #endregion

    #region Public Properties

		public int Count 
		{
			get { return _arrayList.Count; }
		}

		public bool IsSynchronized 
		{
			get { return _arrayList.IsSynchronized; }
		}

		public object SyncRoot 
		{
			get { return _arrayList.SyncRoot; }
		}

    #endregion

    #region Public Methods
		
		public void CopyTo(Array array, int index)
		{
			_arrayList.CopyTo(array, index);
		}
		
		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}
		
		public KDGridCell this[int index]
		{
			get { return (KDGridCell)_arrayList[index]; }
		}
		
		public int Add(KDGridCell item)
		{
			return _arrayList.Add(item);
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}
		
		public void Remove(KDGridCell item)
		{
			_arrayList.Remove(item);
		}
		
		
    #endregion
		
		
		/// <summary>
		/// Only row 0 of dt supplies values, and Rows and Cols are not set here. Example: with
		/// shown columns A and B, A's caption and value go to grid row 2 in columns 1 and 2, and
		/// B's to grid row 3.
		/// </summary>
		public void SetSingleRec(DataTable dt)
		{
			
			if (dt==null)
			{
				return;
			}

			// Discards any earlier cells; the capacity allows two cells per column.
			this._arrayList=  new ArrayList((dt.Columns.Count+1) * 2);
			KDGridCell item; 
			
			int curRow =0; //头行从0开始
			for (int i=0; i<dt.Columns.Count; i++)
			{
				//以RW=0为标志事件不显示数据列
				string RW =GetValFromVals(dt.Columns [i].ColumnName,RWs,"2");
				if (RW =="2" || RW=="1")
				{
					
					//头
					item=new KDGridCell();
					item.Col=1;  //列号
					item.Row=curRow+2;  //行号
					item.Value=GetHeadVal( i,dt.Columns[i].ColumnName);   //值
					
					item.FType="CT_EDIT";      //字段类型
					item.RW="1";
					item.Align="LEFT_CENTER";  //对齐方式
					item.FieldName =dt.Columns[i].ColumnName;  //字段名称

					this.Add(item);  //加入集合
					
					
					//值

					item=new KDGridCell();
					
					item.Col=2;  //列号
					item.Row=curRow+2;  //行号
			
					// The value is the first line of the field text, a tab, then the column's
					// FListItem entry; for example, field text "5" with no entry gives "5\t".
					item.Value=GetDataTableValue(0,dt.Columns[i].ColumnName,0,dt) +"\t"+GetValFromVals(dt.Columns[i].ColumnName,FListItem,"");
					item.FType=GetDefaultFTypeBySysType( dt.Columns[i].DataType.ToString()); //数据类型
					// An FTypes entry overrides the type derived from the column's .NET type.
					item.FType=GetValFromVals(dt.Columns[i].ColumnName,FTypes,item.FType);
					

					item.RW= GetValFromVals(dt.Columns [i].ColumnName,RWs,"2");;
					item.Align ="RIGHT_CENTER";
					item.FieldName =dt.Columns[i].ColumnName;
					item.Text = GetValFromVals(dt.Columns[i].ColumnName,Texts,"");

					// Decimal digits default to "2" when FDigits has no entry for the column.
					item.FDigit= GetDigitVal(dt.Columns[i].ColumnName,FDigits,"2");
					item.FMaxLen = GetValFromVals(dt.Columns[i].ColumnName,FMaxLen,"");
					item.FMax= GetValFromVals(dt.Columns[i].ColumnName,FMax,"");
					item.FMin= GetValFromVals(dt.Columns[i].ColumnName,FMin,"");

					// An Aligns entry overrides the right alignment set above, and uses the same
					// default.
					item.Align = GetValFromVals(dt.Columns[i].ColumnName,Aligns,"RIGHT_CENTER");

					this.Add(item);  //加入集合
					
					// Advances only for shown columns, so hidden columns leave no gap in the grid
					// rows.
					curRow++;   //当前行加一
				}
			}

	
		}

		
		/// <summary>
		/// Appends a caption row at grid row 1 and one grid row per data row from row 2 onward;
		/// grid columns number only the shown columns, from 1. Example: 3 data rows and 2 shown
		/// columns give Rows 4, Cols 2 and 2 + 3*2 = 8 cells.
		/// </summary>
		public void SetMatrixRec(DataTable dt)
		{
			
			if (dt==null)
			{
				return;
			}

			
			
			KDGridCell item; 

			int curCol=0;
			// Counts shown columns; the count is reset below, and the caption loop counts them
			// again to set Cols.
			for (int i=0; i<dt.Columns.Count; i++)
			{
				string RW =GetValFromVals(dt.Columns [i].ColumnName,RWs,"2");
				if (RW =="2" || RW=="1")
				{
					curCol++;
				}
			}



			
			//重排列数
			curCol =0;
			//头行从0开始
			for (int i=0; i<dt.Columns.Count; i++)
			{
				//以RW=0为标志事件不显示数据列
				string RW =GetValFromVals(dt.Columns [i].ColumnName,RWs,"2");
				if (RW =="2" || RW=="1")
				{
					
					//头
					item=new KDGridCell();
					item.Col=curCol+1;  //列号
					item.Row=1;  //行号
					item.Value=GetHeadVal( i,dt.Columns[i].ColumnName);   //值
					
					item.FType="CT_EDIT";      //字段类型
					item.RW="1";
					item.Align="LEFT_CENTER";  //对齐方式
					item.FieldName =dt.Columns[i].ColumnName;  //字段名称
					// Width is read by table column position i, not by grid column, and defaults
					// to "0".
					item.Width =GetWidthVal( i,"0");
					this.Add(item);  //加入集合
					
					
					curCol++;   //当前列加一
				}
			}
			//行数
			this.Rows =dt.Rows.Count +1;
			this.Cols =curCol;

			//值
			for (int r=0; r<dt.Rows.Count;r++)
			{
				

				curCol=0;
				for (int i=0; i<dt.Columns.Count; i++)
				{
					string RW =GetValFromVals(dt.Columns [i].ColumnName,RWs,"2");
					if (RW =="2" || RW=="1")
					{

						//值
						item=new KDGridCell();
					
						item.Col=curCol+1;  //列号
						item.Row=r+2;  //行号

						item.Value=GetDataTableValue(r,dt.Columns[i].ColumnName,0,dt) +"\t"+GetValFromVals(dt.Columns[i].ColumnName,FListItem,"");
						item.FType=GetDefaultFTypeBySysType( dt.Columns[i].DataType.ToString()); //数据类型
						item.FType=GetValFromVals(dt.Columns[i].ColumnName,FTypes,item.FType);
					
						item.RW= GetValFromVals(dt.Columns [i].ColumnName,RWs,"2");;
						item.Align = GetValFromVals(dt.Columns[i].ColumnName,Aligns,"RIGHT_CENTER");
						item.FieldName =dt.Columns[i].ColumnName;
						// Uses the row-indexed lookup, so Texts entries come from the '\v' segment
						// of data row r.
						item.Text = GetValFromVals(dt.Columns[i].ColumnName,r,Texts,"");

						item.FDigit= GetDigitVal(dt.Columns[i].ColumnName,FDigits,"2");
						item.FMaxLen = GetValFromVals(dt.Columns[i].ColumnName,FMaxLen,"");
						item.FMax= GetValFromVals(dt.Columns[i].ColumnName,FMax,"");
						item.FMin= GetValFromVals(dt.Columns[i].ColumnName,FMin,"");


						this.Add(item);  //加入集合
					
						curCol++;   //当前列加一
					}
				}

			}

		}

		
		//取得表中的值（第几行，第几列）
		private string getDTVal(DataTable dt, int row,int col)
		{
			// Returns the cell at the given row and column index as text, or an empty string when
			// the lookup throws, for example on an index out of range.
			string tmpStr="";

			try
			{
				tmpStr=dt.Rows [row][col].ToString();
			}
			catch
			{
			}

			return tmpStr;

		}

		//根据系统字段类型取得默认字段类型
		private string GetDefaultFTypeBySysType(string SysTypeName)
		{
			string defFType="CT_EDIT";

			// Matches full .NET type names; every other type keeps CT_EDIT.
			switch(SysTypeName)
			{
				case "System.DateTime":
					defFType ="CT_DATE";
					break;
				case "System.Boolean":
					defFType ="CT_CHECKBOX";
					break;
			}

			return defFType;
		}

		//根据指定的内容和ColumnName返回相应的结果
		private string GetValFromVals(string ColName,string Values,string defVal)
		{
 
		 
			string retStr =defVal;

			// This substring test is case-sensitive. If the exact name appears nowhere, the
			// default is returned without a scan, even though the line comparison below ignores
			// case. Example: Values "Age=2" with ColName "age" returns defVal.
			int pos=Values.IndexOf(ColName);
			if (pos<0)
			{
				return retStr;
			}

			foreach( string str  in Values.Split("\n".ToCharArray())) 
			{
				
				// The value is the text between the first and second '='. For example, "Age=1"
				// gives "1" and "A=b=c" gives "b". The first matching line wins.
				string[] keyvalue=str.Split("=".ToCharArray());
				
				if (keyvalue[0].ToLower()==ColName.ToLower())
				{
					retStr=keyvalue[1];
					break;
				}
			}

			
			return retStr;
		}


		//根据指定的内容和ColumnName返回相应的结果
		private string GetValFromVals(string ColName,int Row,string Values,string defVal)
		{
 
		 
			string retStr =defVal;

			string tmpValues="";
			try
			{
				// The split happens once and is reused for every later row.
				if (_arrTexts==null)
				{
					_arrTexts= Values.Split("\v".ToCharArray());
				}
				
				if (_arrTexts.Length <1)
				{
					_arrTexts= Values.Split("\v".ToCharArray());

				}

				// Row selects the segment for that data row; a row with no segment makes the index
				// throw.
				tmpValues =_arrTexts[Row];; //取得某行值作为要检索的值
				 
				retStr=GetValFromVals( ColName, tmpValues,defVal);
	 
			}
			catch 
			{
				// Any failure yields an empty string, not defVal.
				retStr="";
			}
			return retStr;
		}
		
		

		
		//根据指定的内容和ColumnName返回相应的结果
		private string GetDigitVal(string ColName,string Values,string defVal)
		{
 
		 
			// Same lookup as GetValFromVals; here it reads FDigits.
			string retStr =defVal;

			int pos=Values.IndexOf(ColName);
			if (pos<0)
			{
				return retStr;
			}

			foreach( string str  in Values.Split("\n".ToCharArray())) 
			{
				
				string[] keyvalue=str.Split("=".ToCharArray());
				
				if (keyvalue[0].ToLower()==ColName.ToLower())
				{
					retStr=keyvalue[1];
					break;
				}
			}

			
			return retStr;
		}
		
		private  string GetDataTableValue( int row,string colName,  int pos, DataTable dt)
		{
			string val="";
			try
			{
				// Takes line pos of the cell text split on '\n'. A missing row or column, a pos
				// past the last line, or the text "null" in any letter case gives an empty string.
				val= dt.Rows [row][colName].ToString().Split("\n".ToCharArray())[pos];
				if (val.ToLower()=="null") 
				{
					val="";
				}
			}
			catch
			{
				val="";
			}
			return val;
		}

 

		//取得表头值

		private string GetHeadVal(int Col,string defVal)
		{
			string val="";

			try
			{
				// The index is the table column position. With Heads "Name|Age|", positions 0 to 2
				// give "Name", "Age" and "", and position 3 falls back to defVal. An empty Heads
				// splits into one empty item, so position 0 then gives "".
				val= this.Heads.Split("|".ToCharArray())[Col ].ToString();
			}
			catch
			{
				val=defVal;
			}

			return val;
		}


		//取得身格宽度
		private string GetWidthVal(int Col, string defVal)
		{
			string val="";

			try
			{
				// Same rules as GetHeadVal, reading Widths instead.
				val= this.Widths.Split("|".ToCharArray())[Col ].ToString();
			}
			catch
			{
				val=defVal;
			}

			return val;
		}
		//取得文本框最大长度
		private string GetMaxLenVal(string ColName,string Values,string defVal)
		{
 
		 
			// Same name=value lookup as GetValFromVals.
			string retStr =defVal;

			int pos=Values.IndexOf(ColName);
			if (pos<0)
			{
				return retStr;
			}

			foreach( string str  in Values.Split("\n".ToCharArray())) 
			{
				
				string[] keyvalue=str.Split("=".ToCharArray());
				
				if (keyvalue[0].ToLower()==ColName.ToLower())
				{
					retStr=keyvalue[1];
					break;
				}
			}

			
			return retStr;
		}

		//取得文本框值域范围
		private string GetMaxVal(string ColName,string Values,string defVal)
		{
 
		 
			// Same name=value lookup as GetValFromVals.
			string retStr =defVal;

			int pos=Values.IndexOf(ColName);
			if (pos<0)
			{
				return retStr;
			}

			foreach( string str  in Values.Split("\n".ToCharArray())) 
			{
				
				string[] keyvalue=str.Split("=".ToCharArray());
				
				if (keyvalue[0].ToLower()==ColName.ToLower())
				{
					retStr=keyvalue[1];
					break;
				}
			}

			
			return retStr;
		}
		
		//取得文本框值域范围
		private string GetMinVal(string ColName,string Values,string defVal)
		{
 
		 
			// Same name=value lookup as GetValFromVals.
			string retStr =defVal;

			int pos=Values.IndexOf(ColName);
			if (pos<0)
			{
				return retStr;
			}

			foreach( string str  in Values.Split("\n".ToCharArray())) 
			{
				
				string[] keyvalue=str.Split("=".ToCharArray());
				
				if (keyvalue[0].ToLower()==ColName.ToLower())
				{
					retStr=keyvalue[1];
					break;
				}
			}

			
			return retStr;
		}


	}
}
