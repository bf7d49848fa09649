/*
 * Builds XML strings describing workflow metadata read from the database: the field list of a
 * business object, the definition of one operate with its method and page parameters, and a
 * package, function and operate tree. Each public entry point runs a select through
 * DbUtils.RunSelectCommand, concatenates the XML text, and can store the result in one of three
 * static UtilCache instances, keyed by business object name, operate id or culture. Operate XML is
 * put together by helpers: GetMethodXmlString and GetPageXmlString each query T_WF_Parameter and
 * pass the rows to GetParametersXmlString, which writes one Parameter element per row. Each cache
 * write checks for the key and then adds under a lock on the type.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;

using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.BOS.SystemFramework;


namespace Kingdee.Erp.Base.Workflow.WfAdapter
{
	/// <summary>
	/// 系统函数适配器，主要负责从数据库中获取系统函数的定义信息，	
	/// 输出XML字符串格式
	/// </summary>
	internal class BOSFunctionAdapter
	{
		/// <summary>
		/// 参数数据类型
		/// </summary>
		public enum ParameterType : int
		{
			/// <summary>
			/// The values 0 to 10, in declaration order, are read from FDataType or FReturnType by
			/// int.Parse and a cast, and the enum name is written into a BasicType Type attribute;
			/// a number outside the range still casts, and its name is then just the number.
			/// </summary>
			STRING ,

			FLOAT ,

			INTEGER,

			REFERENCE ,

			DATETIME,

			BOOLEAN ,

			PERFORMER, //自定义类型

			ENUM,//自定义类型

			ARRAY,

			LIST,

			OBJECT//自定义类型
		}

		/// <summary>
		/// 参数传递方式
		/// </summary>
		public enum ParameterMode : int
		{
			/// <summary>
			/// FMode values 0, 1 and 2 map to IN, OUT and INOUT, and the name is written as the
			/// Mode attribute.
			/// </summary>
			IN ,

			OUT ,

			INOUT
		}

		/// <summary>
		/// 运算类型
		/// </summary>
		public enum OperateType : int
		{			
			/// <summary>
			/// The FOperateType value selects the child elements: Manpower (0) gets only a Page,
			/// Automatic (1) only a Method, and Both (2) gets both.
			/// </summary>
			Manpower,

			Automatic ,

			Both
		}
 
		#region Cache

		/// <summary>
		/// Runs once, before the first use of the type, so the three caches exist before any public
		/// method reads them; each cache is named after the type's full name plus a suffix and gets
		/// 50 and a one-hour TimeSpan.
		/// </summary>
		static BOSFunctionAdapter()
		{
			string _key =typeof(BOSFunctionAdapter).ToString();
			TimeSpan expireTime = TimeSpan.FromHours(1);
			_operates = new UtilCache(_key + ".operates", 50, expireTime);
			_fields = new UtilCache(_key + ".fields", 50, expireTime);
			_packagesXmls = new UtilCache(_key + "._packagesXmls", 50, expireTime);

		}	

		/// <summary>
		/// Operate XML keyed by operate id, written only when the caller passes bCache true.
		/// </summary>
		private static UtilCache _operates;

		/// <summary>
		/// Field-list XML keyed by business object name.
		/// </summary>
		private static UtilCache _fields;

		/// <summary>
		/// Package tree XML keyed by culture; GetPackagesXmlString only ever uses "zh-CHS".
		/// </summary>
		private static UtilCache _packagesXmls;

		#endregion

		/// <summary>
		/// Doubles every single quote so the value stays inside a single-quoted SQL literal, for
		/// example O'Neil becomes O''Neil; null becomes an empty string, so the query compares
		/// against ''.
		/// </summary>
		private static string EscapeSqlValue(string value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			return value.Replace("'", "''");
		}

		#region 面向接口元素的创建

		/// <summary>
		/// A null or empty name throws ArgumentNullException. Otherwise a cached string is returned
		/// as is; if not cached, the fields of the table linked to the named business object are
		/// read in sequence_ order.
		/// </summary>
		public static string GetOCMFieldsXmlStringByName(KDConnectionInfo connInfo, string businessObjName)
		{
			if (string.IsNullOrEmpty(businessObjName))
			{
				throw new ArgumentNullException("businessObjName");				
			}

			if (_fields.ContainsKey(businessObjName))
			{
                return _fields[businessObjName].ToString();
			}

			{
				/*注意：sys_field_name_是服务器升级补丁添加的字段，
				 * 不在初始算法数据库工作流范围内！
				 */
				string strUsedField =	
					@"select a.id,a.name,a.sys_field_name_ as alias,a.datatype,c.falias as objectalias
								from HRMS_fields a inner join HRMS_Tables b on a.tableid=b.id
								inner join t_wf_businessobject c on b.sys_table_name=c.frelativetable 
								where c.fname='" + EscapeSqlValue(businessObjName) + @"'
								order by a.sequence_";

				DataTable dt;
				StringBuilder sb = new StringBuilder();

				try
				{
					DbUtils.RunSelectCommand(strUsedField, out dt);
					// An empty result is returned without caching, so the next call queries again.
					if (dt == null || dt.Rows.Count == 0)
					{
						return string.Empty;
					}

					// The business object Alias comes from the first row, because every row
					// carries the objectalias column from the join.
					sb.Append(@"<BusinessObject Name=""" + businessObjName + @""" Alias=""" + dt.Rows[0]["objectalias"].ToString() + @""">
");

					foreach (DataRow dr in dt.Rows)
					{
						sb.Append(@"<Field Name=""" + dr["alias"].ToString() + @""" Alias=""" + dr["name"].ToString() + @"""  ID=""" + dr["id"].ToString() + @"""  Type=""" + dr["datatype"].ToString() + @""" />
");

					}

					sb.Append(@"</BusinessObject>
");
				}
				catch(Exception ex)
				{
					// Any failure while querying or reading columns becomes a plain Exception
					// carrying the original message; the original exception is not attached.
					throw new Exception("BusinessObject is not exist. " + "\r\n" + ex.Message) ;
				}				

				// Checking again right before the add skips the add when another call has already
				// cached this name.
				if (!_fields.ContainsKey(businessObjName))
				{
					lock (typeof(BOSFunctionAdapter))
					{
						_fields.Add(businessObjName, sb.ToString());
					}
				}

				return sb.ToString();
			}
		}

        #endregion

		#region OperateXmlString

		/// <summary>
		/// Always queries the operate first and returns an empty string when no row exists, even
		/// when a cached copy is present. Only after that, and only with bCache, is the cache
		/// consulted.
		/// </summary>
		public static string GetOperateXmlStringById(string operateId, bool bCache)
		{
			//获取Operate的名称
			string strOperateName = @"select b.FID as FOperateID,b.FName as FOperateName,b.FAlias as FOperateAlias,b.FOperateType,b.FTargetUrl,
							b.FBusinessObjectID,c.FName as FBusinessName,c.FAlias as FBusinessAlias,b.FBOMethodId,b.FSequence,
							d.FName as FMethodName,d.FAlias as FMethodAlias,d.FReturnType,d.FIsStatic
								from T_WF_Operate b inner join T_WF_BusinessObject c on b.FBusinessObjectID = c.FID
									left join T_WF_Method d on b.FBOMethodId = d.FID
								where b.FID = '" + EscapeSqlValue(operateId) + "'";

			DataTable dtOperateName;
			DbUtils.RunSelectCommand(strOperateName, out dtOperateName);

			if (dtOperateName == null || dtOperateName.Rows.Count == 0)
			{
				return string.Empty;
			}

			if (bCache && _operates.ContainsKey(operateId))
			{
				return _operates[operateId].ToString();
			}

			DataRow drOperate = dtOperateName.Rows[0];

			StringBuilder sbOperate = new StringBuilder();
			// Without a method (no id, or the empty id that manual operations are saved with, so no
			// method row joins) the operate is never static; otherwise only FIsStatic 1 means true.
			bool bStatic = (drOperate["FBOMethodId"].ToString() == "" || drOperate["FIsStatic"] == DBNull.Value) ? false : (int.Parse(drOperate["FIsStatic"].ToString()) == 1) ? true : false;
			// FOperateType has to hold integer text; a DBNull gives "" and int.Parse throws
			// FormatException.
			OperateType operateType =(OperateType) int.Parse(drOperate["FOperateType"].ToString());

			//根据运算定义表的信息构建XML的字符串
			sbOperate.Append(@"<?xml version=""1.0"" encoding=""UTF-8""?>
");

			// IsStatic is written through bool.ToString, so it reads "True" or "False".
			sbOperate.Append(@"<Operate Id=""" + drOperate["FOperateID"].ToString() + @""" Name=""" + System.Security.SecurityElement.Escape(drOperate["FOperateName"].ToString()) + @"""  Alias=""" + System.Security.SecurityElement.Escape(drOperate["FOperateAlias"].ToString()) + @""" Sequence=""" + drOperate["FSequence"].ToString() + @""" IsStatic=""" + bStatic + @""">
");
			sbOperate.Append(@"	<OperateType Type=""" + operateType + @"""/>
");
			//System Function's Operate has abnormity

			sbOperate.Append(@"	<Function Id=""" + drOperate["FOperateID"].ToString() + @""" Name=""" + System.Security.SecurityElement.Escape(drOperate["FOperateName"].ToString()) + @""" Alias=""" + System.Security.SecurityElement.Escape(drOperate["FOperateAlias"].ToString()) + @""">
");

			if (drOperate["FBusinessObjectID"].ToString() != Guid.Empty.ToString())
			{
				sbOperate.Append(@"		<BusinessObject Id=""" + drOperate["FBusinessObjectID"].ToString() + @""" Name=""" + System.Security.SecurityElement.Escape(drOperate["FBusinessName"].ToString()) + @""" Alias=""" + System.Security.SecurityElement.Escape(drOperate["FBusinessAlias"].ToString()) + @""" />
");
			}

			sbOperate.Append(@"	</Function>
");
			//System Function's Operate has abnormity end

			//非人工的情况下需要定义method
			if (operateType != OperateType.Manpower)
			{
				// GetMethodXmlString returns an empty string when FBOMethodId is empty, so an
				// Automatic operate without a method gets no Method element.
				sbOperate.Append(GetMethodXmlString(drOperate));
			}
			//非系统运算的情况下需要定义page
			if (operateType != OperateType.Automatic)
			{
				// Page parameters are the T_WF_Parameter rows whose FParentID is the operate id,
				// not the method id.
				sbOperate.Append(GetPageXmlString(drOperate));
			}
			sbOperate.Append(@"</Operate>
");

			// With bCache false the result is neither read from nor written to the cache.
			if (bCache && !_operates.ContainsKey(operateId))
			{
				lock (typeof(BOSFunctionAdapter))
				{
					_operates.Add(operateId, sbOperate.ToString());
				}
			}
			return sbOperate.ToString();
		}

		/// <summary>
		/// FReturnType comes from the left-joined method row; when FBOMethodId is set but no method
		/// row matches, it is DBNull and int.Parse throws before any query runs.
		/// </summary>
		private static string GetMethodXmlString(DataRow drOperate)
		{
			if (drOperate["FBOMethodId"].ToString() == "")
			{
				return string.Empty;
			}

			ParameterType returnType = (ParameterType)int.Parse(drOperate["FReturnType"].ToString());
			StringBuilder sbMethod = new StringBuilder();

			sbMethod.Append(@"	<Method Id=""" + drOperate["FBOMethodId"].ToString() + @""" Name=""" + drOperate["FMethodName"].ToString() + @""" Alias=""" + drOperate["FMethodAlias"].ToString() + @""">
");
			// Parameters are linked to the method through FParentID and returned in FSequence
			// order, which becomes their Index order in the XML.
			string strGetParametersCmd =
					@"select a.FID,a.FName,a.FAlias,a.FMode,a.FInitialValue,a.FDataType,a.FSequence,a.FIsComplicated,a.FSourceURL
					from T_WF_Parameter a inner join T_WF_Method b on a.FParentID=b.FID
					where b.FID='" + EscapeSqlValue(drOperate["FBOMethodId"].ToString()) + @"' order by a.FSequence";

			DataTable dtParameters ;
			DbUtils.RunSelectCommand(strGetParametersCmd, out dtParameters);			
			// When the method has no parameter rows this adds nothing, and the Method element
			// holds only its ReturnType.
			sbMethod.Append(GetParametersXmlString(dtParameters));
			sbMethod.Append(@"		<ReturnType>
");
			sbMethod.Append(@"				<DataType>
");
			sbMethod.Append(@"					<BasicType Type=""" + returnType + @"""/>
");
			sbMethod.Append(@"				</DataType>
");
			sbMethod.Append(@"		</ReturnType>
");

			sbMethod.Append(@"	</Method>
");
			return sbMethod.ToString();
		}

		private static string GetPageXmlString(DataRow drOperate)
		{
			StringBuilder sbPage = new StringBuilder();

			// FTargetUrl is inserted as stored; a DBNull gives an empty attribute.
			sbPage.Append(@"	<Page TargetUrl=""" + drOperate["FTargetUrl"].ToString() + @""">" + @"
");
			//Page的Arguments参数
		
			DataTable dt ;
            {
				string strGetPageParmsCmd =
					@"select a.FID,a.FName,a.FAlias,a.FMode,a.FInitialValue,a.FDataType,a.FSequence,a.FIsComplicated,a.FSourceURL
					from T_WF_Parameter a inner join T_WF_Operate b on a.FParentID=b.FID
					where b.FID='" + EscapeSqlValue(drOperate["FOperateID"].ToString()) + @"' order by a.FSequence";
				DbUtils.RunSelectCommand(strGetPageParmsCmd, out dt);				
			}
			sbPage.Append(GetParametersXmlString(dt));
         
			sbPage.Append(@"	</Page>
");
			return sbPage.ToString();
		}

		/// <summary>
		/// A null or empty table gives an empty string, so no empty Parameters wrapper is written.
		/// </summary>
		private static string GetParametersXmlString(DataTable paramenterCollection)
		{
			if (paramenterCollection == null || paramenterCollection.Rows.Count == 0)
			{
				return string.Empty;
			}

			StringBuilder sbParameters = new StringBuilder();

			sbParameters.Append(@"		<Parameters>
");
			for(int i=0;i<paramenterCollection.Rows.Count;i++)
			{
				// Rows keep the query order, which is FSequence.
				sbParameters.Append(GetParameterXmlString(paramenterCollection.Rows[i]));
			}

			sbParameters.Append(@"		</Parameters>
");
			return sbParameters.ToString();
		}

		private static string GetParameterXmlString(DataRow paramenter)
		{
			if (paramenter == null)
			{
				return string.Empty;
			}

			StringBuilder sbParameter = new StringBuilder();


			// FMode and FDataType have to hold integer text; an empty value or DBNull throws
			// FormatException.
			ParameterMode mode = (ParameterMode) int.Parse(paramenter["FMode"].ToString());
			ParameterType parameterType =(ParameterType) int.Parse(paramenter["FDataType"].ToString());

			// Column values are concatenated as objects, so a DBNull in any column shows up as an
			// empty attribute value.
			sbParameter.Append(
@"			<Parameter Id=""" + paramenter["FID"] + @""" Name=""" + paramenter["FName"] + @""" Alias=""" + paramenter["FAlias"] + @""" Index=""" + paramenter["FSequence"] + @""" IsComplicated=""" + paramenter["FIsComplicated"] + @""" SourceURL=""" + paramenter["FSourceURL"] + @""" ");

			sbParameter.Append(@" InitialValue=""" + paramenter["FInitialValue"] + @""" Mode=""" + mode + @""" RefObjectName=""OCMParameter"">
");			

			/* The Name must be RefObjectName, The Name Stand for BOS object name*/

			sbParameter.Append(@"				<DataType>
");
			sbParameter.Append(@"					<BasicType Type=""" + parameterType + @"""/>
");

			sbParameter.Append(@"				</DataType>
");

			sbParameter.Append(@"			</Parameter>
");
			return sbParameter.ToString();
		}
		#endregion

		#region PackageXmlSring


		/// <summary>
		/// With bCache, returns a non-empty cached zh-CHS tree; otherwise rebuilds it. The right
		/// join keeps business objects that have no operates, with null operate columns, and the
		/// inner join drops objects without a business type.
		/// </summary>
		public static string GetPackagesXmlString(bool bCache)
		{

			if (bCache)
			{
				string packagesXmlString = GetPackagesXmlStringByCulture("zh-CHS");

				if (packagesXmlString != null && packagesXmlString.Length > 0)
				{
					return packagesXmlString;
				}
			}

			string strAvailableFunctionCmd =
				@"select a.FID as FPackageID,a.FName as FPackageAlias,b.FID as FFunctionID,
								b.FAlias as FFunctionAlias,c.FID as FOperateID,c.FAlias as FOperateAlias,c.FSequence
									from t_wf_operate c right join t_wf_businessobject b on c.FBusinessObjectID =b.FID
										inner join t_wf_businesstype a on b.FBusinessTypeID=a.FID";

			DataTable dt;
			DbUtils.RunSelectCommand(strAvailableFunctionCmd, out dt);//all in wf table

			StringBuilder packagesBuilder = new StringBuilder("<?xml version='1.0' encoding='UTF-8'?><k3system><packages>");

			// Both views share one table: the first is filtered per package and sorted by
			// FSequence to list its functions, and the second is filtered per package and function
			// to list its operates.
			DataView dvFuncPackages = new DataView(dt);
			DataView dvFunctionOperates = new DataView(dt);

			// Used as a set of package ids already written, so only the first row of each package
			// produces output. Example: rows (P1,F1,O1), (P1,F1,O2) and (P1,F2,null) give one P1
			// package in which F1 has two Operate entries and F2 has one with an empty Id.
			Hashtable packageTable = new Hashtable();

			foreach (DataRow dr in dt.Rows)
			{
				string packageId = dr["FPackageID"].ToString();
				if (!packageTable.Contains(packageId))
				{
					packageTable.Add(packageId,0);//占位符，只是需要key

					packagesBuilder.Append("<package Id='" + System.Security.SecurityElement.Escape(packageId) + "' Alias='" + System.Security.SecurityElement.Escape(dr["FPackageAlias"].ToString()) + "'><Functions>");

					dvFuncPackages.RowFilter = "FPackageID='" + packageId + "'";
					dvFuncPackages.Sort = "FSequence";


					// Created fresh for each package, so a function id is written at most once
					// within that package.
					Hashtable funcTable = new Hashtable();
					foreach (DataRowView drv in dvFuncPackages)
					{
						string functionId = drv["FFunctionID"].ToString();
						if (!funcTable.Contains(functionId))
						{
							funcTable.Add(functionId,0);//占位符

							packagesBuilder.Append("<Function Id='" + System.Security.SecurityElement.Escape(functionId) + "' Alias='" + System.Security.SecurityElement.Escape(drv["FFunctionAlias"].ToString()) + "'>");

							dvFunctionOperates.RowFilter = "FPackageID='" + packageId + "' and FFunctionID='" + functionId + "'";
							foreach (DataRowView view in dvFunctionOperates)
							{
								// Each operate row gets its own Operates wrapper, so a function
								// with three operates has three Operates elements.
								packagesBuilder.Append(@"<Operates>
												<Operate Id='" + System.Security.SecurityElement.Escape(view["FOperateID"].ToString()) + "' Alias='" + System.Security.SecurityElement.Escape(view["FOperateAlias"].ToString())
									+ @"'>
												</Operate>
											</Operates>");
							}


							packagesBuilder.Append("</Function>");
						}
					}

					packagesBuilder.Append("</Functions></package>");
				}
			}

			packagesBuilder.Append("</packages></k3system>");

			if (bCache)
			{
				// The rebuilt tree is stored only with bCache, and only if the key is still
				// absent.
				SetPackagesXmlStringByCulture("zh-CHS", packagesBuilder.ToString());
			}
			return packagesBuilder.ToString();

		}

		/// <summary>
		/// A null culture means "zh-CHS". A missing or null entry returns an empty string, which
		/// the caller treats as a cache miss.
		/// </summary>
		private static string GetPackagesXmlStringByCulture(string culture)
		{
			string language;
			if (culture == null)
			{
				language = "zh-CHS";
			}
			else
			{
				language = culture;
			}

			if (_packagesXmls.ContainsKey(language) && _packagesXmls[language] != null)
			{
                return _packagesXmls[language].ToString();
			}

			return string.Empty;
		}


		/// <summary>
		/// Adds only when the key is absent, so an existing entry is never replaced by this call.
		/// </summary>
		private static void SetPackagesXmlStringByCulture(string culture, string packageXmlString)
		{
			string language;
			if (culture == null)
			{
				language = "zh-CHS";
			}
			else
			{
				language = culture;
			}

			if (!_packagesXmls.ContainsKey(language))
			{
				lock (typeof(BOSFunctionAdapter))
				{
					_packagesXmls.Add(language, packageXmlString);
				}
			}
		}

		#endregion
	}
}
