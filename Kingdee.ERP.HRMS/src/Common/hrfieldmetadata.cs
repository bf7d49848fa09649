/*
 * Holds the metadata of one field of an HR system table: its IDs, names in three languages, data
 * type and length, nullability, reference settings and operator details. An instance is filled
 * either by a constructor from explicit values or from a DataRow through CopyRow. CopyRow maps
 * named columns onto the private fields, parsing GUIDs, booleans and integers on the way. The
 * owning table is attached through the HrTableMetaData property, which the Table property reads
 * for the table name. ToXml writes a subset of the values into an element of the caller's
 * XmlDocument. The class is marked Serializable, so its fields, including the link to the table
 * metadata, form its serialized state.
 */
using System;
using System.Data;
using System.Xml;
namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 系统表字段定义类，描述表字段相关的信息。
    /// </summary>
    [Serializable]
	public class HrFieldMetaData
	{
		/// <summary>
		/// Owning table, set only through the HrTableMetaData property; Table reads its system
		/// name.
		/// </summary>
		private HrTableMetaData _hrTableMetaData;
		/// <summary>
		/// CopyRow sets this to true when reffieldid has a value and never sets it back to false.
		/// </summary>
		public bool IsReference=false;

		/// <summary>
		/// 相关的 <see cref="HrTableMetaData"/> 类。
		/// </summary>
		public HrTableMetaData HrTableMetaData
		{
			get{return _hrTableMetaData;}
			set{_hrTableMetaData = value;}
		}
        /// <summary>
        /// 默认构造函数，使用系统默认值初始化
        /// </summary>
		public HrFieldMetaData()
		{
			// Starts with empty IDs and null names; data type and input type start as empty
			// strings, and nulls are allowed.
			dataType="";
			inputType="";
			allowNull=true;
		}
        /// <summary>
        /// 将数据行复制到类成员中。
        /// </summary>
        /// <param name="dr">字段类型的数据行</param>
		public void CopyRow(DataRow dr)
		{
			// Every column read here must exist in the row's table, because DataRow's string
			// indexer throws for a missing column; only Name_Cht and Name_En are checked with
			// Contains. ID and TableID must hold GUID text.
			iD= new Guid(dr["ID"].ToString());
			name = dr["Name"].ToString();
			// The desktop client's rows (015 DBInfo) carry only the name in the client's language.
			name_Cht = dr.Table.Columns.Contains("Name_Cht") ? dr["Name_Cht"].ToString() : "";
			name_En = dr.Table.Columns.Contains("Name_En") ? dr["Name_En"].ToString() : "";
			sys_field_name_=dr["sys_field_name_"].ToString();
			dataType=dr["DataType"].ToString();
			tableID=new Guid(dr["TableID"].ToString());
			inputType=dr["inputtype"].ToString();
			// allownull must read as "True" or "False" in any letter case, and datalength as an
			// integer. A null value turns into empty text, which fails to parse.
			allowNull=bool.Parse(dr["allownull"].ToString());
			dataLength=int.Parse(dr["datalength"].ToString());
			// Both reference GUIDs are read only when reffieldid has a value, so refshowfieldid
			// must then hold a GUID too. Otherwise both keep their earlier values.
			if (dr["reffieldid"]!=System.DBNull.Value)
			{
				IsReference=true;
				refFieldID=new Guid(dr["reffieldid"].ToString());
				refShowFieldID=new Guid(dr["refshowfieldid"].ToString());
			}
			// Each optional text column below is copied only when it holds a value. Otherwise the
			// field keeps what it held, which is null for a new object.
			if (dr["fF7Parameter"]!=null && dr["fF7Parameter"]!=System.DBNull.Value)
			{
				fF7Parameter=dr["fF7Parameter"].ToString();

			}
			if (dr["FRefTableName"]!=null && dr["FRefTableName"]!=System.DBNull.Value)
			{
				fRefTableName=dr["FRefTableName"].ToString();
			}
			if (dr["FRefTableNameAs"]!=null && dr["FRefTableNameAs"]!=System.DBNull.Value)
			{
				// Assigned through the property rather than the field; the result is the same.
				FRefTableNameAS=dr["FRefTableNameAs"].ToString();
			}
			if (dr["FRefFieldName"]!=null && dr["FRefFieldName"]!=System.DBNull.Value)
			{
				fRefFieldName=dr["FRefFieldName"].ToString();
			}
			if (dr["FRefShowFieldName"]!=null && dr["FRefShowFieldName"]!=System.DBNull.Value)
			{
				fRefShowFieldName=dr["FRefShowFieldName"].ToString();
			}

			if (dr["FBusinessTypeID"] !=null && dr["FBusinessTypeID"]!=System.DBNull.Value)
			{
				// These direct casts need the column to store a Guid and an Int32 respectively;
				// any other stored type fails the cast.
				fBusinessTypeID= (Guid)dr["FBusinessTypeID"];
			}
			if (dr["FWeiSu"] !=null && dr["FWeiSu"] !=System.DBNull.Value)
			{
				fWeiSu=(int)dr["FWeiSu"];
			}
			else
			{
				// Unlike the other optional columns, a null FWeiSu resets the field to 0.
				fWeiSu=0;
			}
		}
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="fieldid">字段ID</param>
        /// <param name="tableid">表ID</param>
		public HrFieldMetaData(Guid fieldid,Guid tableid)
		{
			// Assigns "text" through the DataType property; the name fields and other strings stay
			// null.
			iD=fieldid;
			tableID=tableid;
			DataType="text";
			allowNull=true;
		}
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dr">数据行</param>
		public HrFieldMetaData(DataRow dr)
		{
			// All values come from CopyRow, so its column rules apply here too.
			CopyRow(dr);
		
		}
        /// <summary>
        /// 获取数据的字段对应的表名称
        /// </summary>
		public string Table
		{
			get
			{
				// Returns an empty string when no table is attached.
				if(_hrTableMetaData!=null)
					return _hrTableMetaData.Sys_table_name;
				else
					return "";
			}
		}

        /// <summary>
        /// 将当前对象形似的写入XML文件字符串中。
        /// </summary>
        /// <param name="doc">目标文件</param>
        /// <returns>生成的XmlElement节点元素</returns>
		public XmlElement ToXml(XmlDocument doc)
		{
			// Only the key, name, system field name, data type and table ID are written. The
			// element is created in doc but not appended to it, so the caller must insert it.
			XmlElement root=doc.CreateElement("HrFieldMetaData");
			XmlAttribute krey=doc.CreateAttribute("Key");
			krey.Value=iD.ToString();
			root.Attributes.Append(krey);

			XmlElement fieldName=doc.CreateElement("Name");
			fieldName.InnerText=name;
			root.AppendChild(fieldName);

			fieldName=doc.CreateElement("sys_field_name_");
			fieldName.InnerText=sys_field_name_;
			root.AppendChild(fieldName);

			fieldName=doc.CreateElement("DataType");
			fieldName.InnerText=dataType;
			root.AppendChild(fieldName);

			fieldName=doc.CreateElement("TableID");
			fieldName.InnerText=tableID.ToString();
			root.AppendChild(fieldName);



			return root;
		}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="key">字段ID</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="sys_field_name_">sys_field_name_(反射作用)</param>
        /// <param name="dataType">数据类型</param>
        /// <param name="tableID">表ID</param>
		public HrFieldMetaData(Guid key,string fieldName,string sys_field_name_,string dataType,Guid tableID)
		{
			// Unlike the other constructors, this one leaves allowNull false and takes dataType
			// exactly as given.
			iD=key;
			name=fieldName;
			this.sys_field_name_=sys_field_name_;
			this.dataType=dataType;
			this.tableID=tableID;
		}
		
		#region PrivateMember
		/// <summary>
		/// Written by ToXml as the Key attribute.
		/// </summary>
		private System.Guid iD;
		private string name;
		private string sys_field_name_;
		private string dataType;
		/// <summary>
		/// Filled from datalength by CopyRow; it is 0 until set.
		/// </summary>
		private int dataLength=0;
		private System.Guid tableID;
		private System.Guid refFieldID;
		private System.Guid refShowFieldID;
		private bool allowNull;
		/// <summary>
		/// defaultExpress, remark, status, built_in, category, alias and sequence_ are not read by
		/// CopyRow and change only through their properties.
		/// </summary>
		private string defaultExpress;
		private string inputType;
		private string remark;
		private string status;
		private bool built_in;
		private string category;
		private string alias;
		private int sequence_;

		//统计出来的表CD_HRS_FIELD不是8.2的字段
		private int fWeiSu=0;  //小数位数

		private int impPaDisPlay=0;//简历发布窗口可以显示的数据0表示不显示，1表示显示

		private bool isLocked=false;  //是否锁定字段
		/// <summary>
		/// Both are empty, not null, when the row given to CopyRow lacks the Name_Cht or Name_En
		/// column.
		/// </summary>
		private string name_Cht;
		private string name_En;
		/// <summary>
		/// Stays an empty Guid for a new object unless CopyRow finds a value in FBusinessTypeID.
		/// </summary>
		private System.Guid fBusinessTypeID;
		/// <summary>
		/// These fields, fF7NameFieldID, the _CHT and _EN show names, the tote, view and operator
		/// fields, and fDataTypeFormat are set only through their properties.
		/// </summary>
		private int fIsWorkFlowLock=0;
		private int fisNoTranToPa=0;
		/// <summary>
		/// fF7Parameter and the reference names below are filled by CopyRow only from non-null
		/// columns; otherwise they stay null on a new object.
		/// </summary>
		private string fF7Parameter;
		private System.Guid fF7NameFieldID;
		private string  fRefFieldName;
		private string  fRefShowFieldName;
		private string  fRefShowFieldName_CHT;
		private string  fRefShowFieldName_EN;
		private string  fRefTableName;
		private string fRefTableNameAS;
		private string fToteFieldName1;
		private string fToteFieldName2;
		private string fToteFieldName3;
		private System.Guid fRefViewFieldID;
		private string fRefViewFieldName;
		private string fRefViewName;
		private string fRefViewNameAS;
		private System.Guid fOperator;
		private string fOperatorIP;
		/// <summary>
		/// Holds the default DateTime until assigned.
		/// </summary>
		private System.DateTime fOperateTime;
		private string fOperatorHost;
		private int fDataTypeFormat=0; //0默认格式，1中文格式

		#endregion

		#region 属性
		/// <summary>
		/// 属性
		/// </summary>
		public System.Guid ID
		{
			get
			{
				return iD;
			}
			set
			{
				// Every setter in this region writes its field only when the new value differs. No
				// other work happens, so the outcome equals a plain assignment.
				if(this.iD != value)
				{
					iD = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				if(this.name != value)
				{
					name = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public string Sys_field_name_
		{
			get
			{
				return sys_field_name_;
			}
			set
			{
				if(this.sys_field_name_ != value)
				{
					sys_field_name_ = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public string DataType
		{
			get
			{
				return dataType;
			}
			set
			{
				// The constructor taking two Guids assigns "text" through this setter.
				if(this.dataType != value)
				{
					dataType = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public int DataLength
		{
			get
			{
				return dataLength;
			}
			set
			{
				if(this.dataLength != value)
				{
					dataLength = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public System.Guid TableID
		{
			get
			{
				return tableID;
			}
			set
			{
				if(this.tableID != value)
				{
					tableID = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public System.Guid RefFieldID
		{
			// Meaningful when IsReference is true; on a new object it stays an empty Guid unless
			// set here or by CopyRow.
			get
			{
				return refFieldID;
			}
			set
			{
				if(this.refFieldID != value)
				{
					refFieldID = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public System.Guid RefShowFieldID
		{
			// CopyRow fills this together with RefFieldID, never on its own.
			get
			{
				return refShowFieldID;
			}
			set
			{
				if(this.refShowFieldID != value)
				{
					refShowFieldID = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public bool AllowNull
		{
			get
			{
				return allowNull;
			}
			// The default, Guid-based and DataRow-based constructors leave this true unless the
			// row says otherwise; the five-argument constructor leaves it false.
			set
			{
				if(this.allowNull != value)
				{
					allowNull = value;
				}
			}
		}

      
		/// <summary>
		/// 属性
		/// </summary>
		public string DefaultExpress
		{
			get
			{
				return defaultExpress;
			}
			set
			{
				if(this.defaultExpress != value)
				{
					defaultExpress = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public string InputType
		{
			get
			{
				return inputType;
			}
			set
			{
				if(this.inputType != value)
				{
					inputType = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public string Remark
		{
			get
			{
				return remark;
			}
			set
			{
				if(this.remark != value)
				{
					remark = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public string Status
		{
			get
			{
				return status;
			}
			set
			{
				if(this.status != value)
				{
					status = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public bool Built_in
		{
			get
			{
				return built_in;
			}
			set
			{
				if(this.built_in != value)
				{
					built_in = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public string Category
		{
			get
			{
				return category;
			}
			set
			{
				if(this.category != value)
				{
					category = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public string Alias
		{
			get
			{
				return alias;
			}
			set
			{
				if(this.alias != value)
				{
					alias = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public int Sequence_
		{
			get
			{
				return sequence_;
			}
			set
			{
				if(this.sequence_ != value)
				{
					sequence_ = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public int FWeiSu
		{
			// CopyRow sets this to 0 when the row has no FWeiSu value.
			get
			{
				return fWeiSu;
			}
			set
			{
				if(this.fWeiSu != value)
				{
					fWeiSu = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public int ImpPaDisPlay
		{
			get
			{
				return impPaDisPlay;
			}
			set
			{
				if(this.impPaDisPlay != value)
				{
					impPaDisPlay = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public bool IsLocked
		{
			get
			{
				return isLocked;
			}
			set
			{
				if(this.isLocked != value)
				{
					isLocked = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public string Name_Cht
		{
			// Filled by CopyRow only when the row's table has a Name_Cht column.
			get
			{
				return name_Cht;
			}
			set
			{
				if(this.name_Cht != value)
				{
					name_Cht = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public string Name_En
		{
			get
			{
				return name_En;
			}
			set
			{
				if(this.name_En != value)
				{
					name_En = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public System.Guid FBusinessTypeID
		{
			get
			{
				return fBusinessTypeID;
			}
			set
			{
				if(this.fBusinessTypeID != value)
				{
					fBusinessTypeID = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public int FIsWorkFlowLock
		{
			get
			{
				return fIsWorkFlowLock;
			}
			set
			{
				if(this.fIsWorkFlowLock != value)
				{
					fIsWorkFlowLock = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public int FisNoTranToPa
		{
			get
			{
				return fisNoTranToPa;
			}
			set
			{
				if(this.fisNoTranToPa != value)
				{
					fisNoTranToPa = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public string FF7Parameter
		{
			// CopyRow sets this only from a non-null fF7Parameter column.
			get
			{
				return fF7Parameter;
			}
			set
			{
				if(this.fF7Parameter != value)
				{
					fF7Parameter = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public System.Guid FF7NameFieldID
		{
			get
			{
				return fF7NameFieldID;
			}
			set
			{
				if(this.fF7NameFieldID != value)
				{
					fF7NameFieldID = value;
				}
			}
		}

		/// <summary>
		/// 属性
		/// </summary>
		public string FRefFieldName
		{
			get
			{
				return fRefFieldName;
			}
			set
			{
				if(this.fRefFieldName != value)
				{
					fRefFieldName = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public string FRefShowFieldName
		{
			get
			{
				return fRefShowFieldName;
			}
			set
			{
				if(this.fRefShowFieldName != value)
				{
					fRefShowFieldName = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public string FRefShowFieldName_CHT
		{
			// CopyRow fills only the base show name, so this and the _EN variant change only
			// through their setters.
			get
			{
				return fRefShowFieldName_CHT;
			}
			set
			{
				if(this.fRefShowFieldName_CHT != value)
				{
					fRefShowFieldName_CHT = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public string FRefShowFieldName_EN
		{
			get
			{
				return fRefShowFieldName_EN;
			}
			set
			{
				if(this.fRefShowFieldName_EN != value)
				{
					fRefShowFieldName_EN = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public string FRefTableName
		{
			get
			{
				return fRefTableName;
			}
			set
			{
				if(this.fRefTableName != value)
				{
					fRefTableName = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public string FRefTableNameAS
		{
			// CopyRow fills this from the FRefTableNameAs column.
			get
			{
				return fRefTableNameAS;
			}
			set
			{
				if(this.fRefTableNameAS != value)
				{
					fRefTableNameAS = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public string FToteFieldName1
		{
			get
			{
				return fToteFieldName1;
			}
			set
			{
				if(this.fToteFieldName1 != value)
				{
					fToteFieldName1 = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public string FToteFieldName2
		{
			get
			{
				return fToteFieldName2;
			}
			set
			{
				if(this.fToteFieldName2 != value)
				{
					fToteFieldName2 = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public string FToteFieldName3
		{
			get
			{
				return fToteFieldName3;
			}
			set
			{
				if(this.fToteFieldName3 != value)
				{
					fToteFieldName3 = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public System.Guid FRefViewFieldID
		{
			get
			{
				return fRefViewFieldID;
			}
			set
			{
				if(this.fRefViewFieldID != value)
				{
					fRefViewFieldID = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public string FRefViewFieldName
		{
			get
			{
				return fRefViewFieldName;
			}
			set
			{
				if(this.fRefViewFieldName != value)
				{
					fRefViewFieldName = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public string FRefViewName
		{
			get
			{
				return fRefViewName;
			}
			set
			{
				if(this.fRefViewName != value)
				{
					fRefViewName = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public string FRefViewNameAS
		{
			get
			{
				return fRefViewNameAS;
			}
			set
			{
				if(this.fRefViewNameAS != value)
				{
					fRefViewNameAS = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public System.Guid FOperator
		{
			get
			{
				return fOperator;
			}
			set
			{
				if(this.fOperator != value)
				{
					fOperator = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public string FOperatorIP
		{
			get
			{
				return fOperatorIP;
			}
			set
			{
				if(this.fOperatorIP != value)
				{
					fOperatorIP = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public System.DateTime FOperateTime
		{
			get
			{
				return fOperateTime;
			}
			set
			{
				if(this.fOperateTime != value)
				{
					fOperateTime = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public string FOperatorHost
		{
			get
			{
				return fOperatorHost;
			}
			set
			{
				if(this.fOperatorHost != value)
				{
					fOperatorHost = value;
				}
			}
		}
		/// <summary>
		/// 属性
		/// </summary>
		public int FDataTypeFormat
		{
			get
			{
				return fDataTypeFormat;
			}
			set
			{
				if(this.fDataTypeFormat != value)
				{
					fDataTypeFormat = value;
				}
			}
		}
		#endregion 属性
	}
}
