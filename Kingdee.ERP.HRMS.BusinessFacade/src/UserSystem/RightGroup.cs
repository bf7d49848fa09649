/*
 * Wraps one permission group, a row of HRMS_RightGroup keyed by a Guid, and runs all its reads and
 * writes as SQL through DbUtils. Property getters load the row into RowCache on first use. Setters
 * write straight to the database and do not touch RowCache, so values already cached on an
 * instance are not refreshed. Instance methods list the group's rights and positions and change
 * those links through RightManageDBUpdate. Static methods list, create, copy, name-check, delete
 * and classify groups, and deleting unlinks positions before the group row is removed.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
	public class RightGroup
	{
		/// <summary>
		/// Holds the group's row once loaded; null means a getter must call Load first. Nothing
		/// here clears or reloads it.
		/// </summary>
		protected DataRow RowCache;
		private Guid m_id;

		/// <summary>
		/// Stores only the ID and does not touch the database; the row is fetched on the first
		/// property read, which throws at that point if the ID has no row.
		/// </summary>
		public RightGroup(Guid ID)
		{
			m_id=ID;
		}

		/// <summary>
		/// Takes a row already fetched, as List does, so getters need no query; the row must have
		/// an ID column.
		/// </summary>
		public RightGroup(DataRow row)
		{
			if(row==null)
			{
				throw new ArgumentNullException();
			}
			RowCache=row;
			m_id=DbUtils.GetGuidValue(RowCache["ID"]);
		}


		#region Property

		/// <summary>
		/// Assigning ID does not reset RowCache, so if a row is already cached the getters keep
		/// returning the old group's values while setters and the list methods use the new ID.
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_id;
			}
			set
			{
				m_id=value;
			}
		}

		public string Name
		{
			get
			{
				if(RowCache==null)
				{
					Load(m_id);
				}
				return DbUtils.GetStringValue(RowCache["Name"]);
			}
			set
			{
				// EscapeSql doubles single quotes so the value stays inside the literal: O'Brien
				// is written as O''Brien.
				string sql="Update HRMS_RightGroup Set Name = '"+EscapeSql(value)+"' Where ID='"+m_id+"'";
				DbUtils.RunCommand(sql);

			}

		}


		public string Description
		{
			get
			{
				if(RowCache==null)
				{
					Load(m_id);
				}
				return DbUtils.GetStringValue(RowCache["Description"]);
			}
			set
			{
				string sql="Update HRMS_RightGroup Set Description = '"+EscapeSql(value)+"' Where ID='"+m_id+"'";
				DbUtils.RunCommand(sql);

			}
		}

		public RightGroupType Type
		{
			get
			{
				if(RowCache==null)
				{
					Load(m_id);
				}
				// A true GroupType maps to Fixed; any other result of the helper maps to Defined.
				if(DbUtils.GetBooleanValue(RowCache["GroupType"]))
				{
					return RightGroupType.Fixed;
				}
				else
				{
					return RightGroupType.Defined;
				}
			}
			set
			{
				// Type cannot be changed through this class: assigning always throws with a
				// localized message.
				throw new Exception(HRResource.GetResource("不提供!","009004026757"));
			}
		}
		
		public RightGroupClass GroupClass
		{
			get
			{
				if(RowCache==null)
				{
					Load(m_id);
				}
				// Reads GroupClass as an int with 0 as the helper's fallback and casts it
				// unchecked, so a number with no named member still becomes a RightGroupClass
				// value.
				return (RightGroupClass)DbUtils.GetInt32Value(RowCache["GroupClass"],0);
			}

            
			set
			{
				string sql="Update HRMS_RightGroup Set GroupClass = '"+(int)value+"' Where ID='"+m_id+"'";
				DbUtils.RunCommand(sql);
			}
		}

		public string GroupClassString
		{
			get
			{
				if(RowCache==null)
				{
					Load(m_id);
				}
				string sGroup="";
				RightGroupClass groupClass= (RightGroupClass)DbUtils.GetInt32Value(RowCache["GroupClass"],0);
				// Only CEOGroup and ManagerGroup have display text; every other class, including
				// unnamed numbers, yields an empty string.
				switch(groupClass)
				{
					case RightGroupClass.CEOGroup:
						sGroup=HRResource.GetResource("CEO平台用户组","009004026759");
						break;
					case RightGroupClass.ManagerGroup:
						sGroup=HRResource.GetResource("经理人平台用户组","009004026760");
						break;
					default:
						sGroup="";
						break;
				}
				return sGroup;
			}
		}
		#endregion

		#region Function

		/// <summary>
		/// Returns null unchanged, and concatenating null in C# adds nothing, so a null argument
		/// becomes an empty SQL literal.
		/// </summary>
		private static string EscapeSql(string text)
		{
			if(text==null)
				return text;
			return text.Replace("'","''");
		}

		protected void Load(Guid ID)
		{
			DataTable dtemp;
			string sql="Select * From HRMS_RightGroup Where ID='"+ID.ToString()+"'";
			DbUtils.RunSelectCommand(sql,out dtemp);
			// Throws a localized message containing the ID when no row matches; if several match,
			// only the first is cached.
			if(dtemp.Rows.Count==0)
				throw new Exception(HRResource.GetResource("当前ID：","009004026752")+ID.ToString()+HRResource.GetResource("在表HRMS_RightGroup中已不存在","009004026758"));
			RowCache=dtemp.Rows[0];
		}

		//获得本权限组的所有权限以列表的形式返回
		public System.Collections.ArrayList Rights()
		{
			System.Collections.ArrayList arlist=new System.Collections.ArrayList();
			DataTable dtemp;
			// Joins permissions to the group-right link table, wraps each row in a Right and
			// orders by the permission's Sequence; a group with no rights gives an empty list.
			string sql="Select A.ID,A.Name,A.RightType From HRMS_Permissions A \r\n"+
					"\t\t\t\t\tInner Join HRMS_RightGroup_Right B On A.ID=B.RightID Where B.GroupID='"+m_id.ToString()+"'\r\n"+
					"\t\t\t\t\torder by A.Sequence";
			DbUtils.RunSelectCommand(sql,out dtemp);
			foreach(DataRow row in dtemp.Rows)
				arlist.Add(new Right(row));
			return arlist;
		}


		//获得当前权限组的权限表格(包括菜单路径 和菜单显示名称)
		public System.Data.DataTable GetRights()
		{
			
			// Picks one of three queries by group ID: two hard-coded groups get a reshaped menu
			// tree, and every other group gets the plain list.
			DataTable dt ;
			string sql;

			//报表基础权限  用HR_MENU自定义目录
			if( m_id == new Guid("B17AE4A3-132E-440D-AB57-24104CBB6615"))
			{
				// Names lose everything up to and including the first '-' via STUFF and CHARINDEX:
				// 'A-B' becomes 'B', while a name with no '-' has CHARINDEX 0, so nothing is cut.
				// Level 3 rows are reported as level 2, and every row below level 1 is reparented
				// under one fixed ID, which gets its own fixed names.
				sql="Select A.ID," +
						"'Name'=(CASE WHEN ID = '474D4031-08AB-4C0D-A079-CC83DB82A503' THEN '初始化设置' ELSE STUFF(Name, 1, CHARINDEX('-',Name,0), '') END)," +
						"'Name_cht'=(CASE WHEN ID = '474D4031-08AB-4C0D-A079-CC83DB82A503' THEN '初始化設置' ELSE STUFF(Name_cht, 1, CHARINDEX('-',Name_cht,0), '') END)," +
						"'Name_en'=(CASE WHEN ID = '474D4031-08AB-4C0D-A079-CC83DB82A503' THEN 'Initialization' ELSE Name_en END), " +
						"A.RightType,treelevel = Case When A.treelevel=3 then 2 else A.treelevel end,\r\n" +
                        "ParentID = CASE WHEN A.treelevel <> 1 THEN '474D4031-08AB-4C0D-A079-CC83DB82A503' ELSE A.ParentID END\r\n" +
						"\t\t\t\t\t\t\tFrom HRMS_Permissions A \r\n"+
						"\t\t\t\t\t\t\tInner Join HRMS_RightGroup_Right B On A.ID=B.RightID \r\n"+
						"\t\t\t\t\t\t\tWhere B.GroupID='"+m_id.ToString()+"'\r\n";
				//对于报表自助不需要查看 
				sql=sql+"\t\t\t\t\t\t\tAND A.ID <> '35AE190C-4997-44B9-B4E5-3DDFA15B61F8' \r\n";//薪酬报表
				sql=sql+"\t\t\t\t\t\t\tAND A.ID <> '9550955C-6E7D-47B7-8FBF-EA62570D5A3E'\r\n"; //员工报表
				// ORDER BY is appended after the exclusions, so any new filter has to be added
				// before this line.
				sql=sql+"\t\t\t\t\t\t\tORDER BY TreeLevel,Sequence";
			}
				//报表中心  用HR_MENU自定义目录
			else if(m_id == new Guid("371B2B86-53DE-41CA-B4AE-36D976EADDFC"))
			{
				// Same reshaping as the first branch, with columns qualified by A and no excluded
				// IDs.
				sql="Select A.ID, "+
                    "'Name'=(CASE WHEN A.ID = '474D4031-08AB-4C0D-A079-CC83DB82A503' THEN '初始化设置' ELSE STUFF(A.Name, 1, CHARINDEX('-',A.Name,0), '') END)," +
                    "'Name_cht'=(CASE WHEN A.ID = '474D4031-08AB-4C0D-A079-CC83DB82A503' THEN '初始化設置' ELSE STUFF(A.Name_cht, 1, CHARINDEX('-',A.Name_cht,0), '') END)," +
                    "'Name_en'=(CASE WHEN A.ID = '474D4031-08AB-4C0D-A079-CC83DB82A503' THEN 'Initialization' ELSE A.Name_en END)," +
						"A.RightType,treelevel = Case When A.treelevel=3 then 2 else A.treelevel end ,\r\n" +
                        "ParentID = CASE WHEN A.treelevel <> 1 THEN '474D4031-08AB-4C0D-A079-CC83DB82A503' ELSE A.ParentID END\r\n" +
						"\t\t\t\t\t\tFrom HRMS_Permissions A \r\n"+
						"\t\t\t\t\t\tInner Join HRMS_RightGroup_Right B On A.ID=B.RightID \r\n"+
						"\t\t\t\t\t\tWhere B.GroupID='"+m_id.ToString()+"'\r\n"+
						"\t\t\t\t\t\torder by treelevel,Sequence";
			}
			else
			{
					// Rows with Sequence strictly between 1100 and 20099 keep their full names,
					// and the rest lose the prefix up to the first '-': Sequence 1100 is cut, 1101
					// is kept. Name_en comes back as stored either way. GetMenuSort's conditions
					// are spliced in before ORDER BY.
					sql="Select A.ID,"+
                        "'Name'=case when A.sequence>1100  and A.sequence<20099 then A.Name else STUFF(A.Name, 1, CHARINDEX('-',A.Name,0), '') end,"+
                        "'Name_cht'=case when A.sequence>1100  and A.sequence<20099 then A.Name_Cht else STUFF(A.Name_cht, 1, CHARINDEX('-',A.Name_cht,0), '') end,"+
                        "'Name_en'=case when A.sequence>1100  and A.sequence<20099 then A.Name_en else A.Name_en end,"+
                        " A.RightType,A.treelevel, \n"+
                        " A.ParentID\r\n"+
                        "From HRMS_Permissions A\r\n"+
						"\t\t\t\t\tInner Join HRMS_RightGroup_Right B On A.ID=B.RightID Where B.GroupID='"+m_id.ToString()+"' "+ GetMenuSort() +" \r\n"+
						"\t\t\t\t\torder by A.Sequence";
			}
			
			DbUtils.RunSelectCommand(sql,out dt);
			return dt;
		}

        /// <summary>
        /// Returns extra AND conditions, not an ORDER BY. For the Feven version it yields a chain
        /// of A.ID exclusions, otherwise an empty string, and the caller inserts the result
        /// directly after the GroupID condition.
        /// </summary>
        private static string GetMenuSort()
        {
            string strOrderBy = "";

           K3Version version = HRMSRuntime.DbSetting.K3Version;
            if (version == K3Version.Feven)
            {
                strOrderBy = " and A.ID <> 'E052DD2B-964C-46F8-A855-A4EADBDEB000' and A.ID <> '7471A19F-37BB-4549-BCD3-B0CCFA3A812A' and A.ID <> '7DDAC64B-C671-4D5E-B024-BC438724F305' and A.ID <> 'CA4E8920-7C72-4219-92E9-AB3FE288B622'  and A.ID <> 'C76DF12A-6892-4559-A394-AF1D8BCD1043'  and A.ID <> '642E0F05-F648-475F-BB65-8ECCD12FA5F2'  and A.ID <> '7A92B7DB-D49E-4B00-9AF1-281D581BF746'  and A.ID <> '1CB16615-2D1C-46FB-8427-8E894F1C5DB5'  and A.ID <> 'DE8FAF24-33D6-471D-B442-96369DE75E36'  and A.ID <> 'B087B35C-4D64-4C20-B6A8-814FF3C040B9'  and A.ID <> '91F0E7FB-70B8-438A-994C-845A9970FE04'  and A.ID <> 'EE9854D9-3A44-473A-83FF-3690F7386E91'  and A.ID <> '68562AFD-78B4-4501-8F7A-28DECCA50E97'  and A.ID <> '90D234B9-58D6-4F61-9D9C-B1426DE39258'  and A.ID <> '36E421F7-F466-44C6-B8D1-164BF057ACE6'  and A.ID <> '431A6554-DFEC-4E7D-9A82-FD379D20DFAE'  and A.ID <> 'B142CEA1-0EE6-4318-909C-335DEFB0F90F'  and A.ID <> 'F24FD5DB-E5E2-43B3-B263-CFA5F802918A'  and A.ID <> '3D183818-B506-4B70-B468-344B07E0A730' ";  
            }
            return strOrderBy;
        }

		//获得当前权限组内所有的职位（返回一个职位列表）
		public System.Collections.ArrayList Positions()
		{
			System.Collections.ArrayList arlist=new System.Collections.ArrayList();
			DataTable dtemp;
			// The left join to ORG_Position only supplies the sort keys, so linked IDs with no
			// position row are still returned and sort wherever the database puts nulls. Each ID
			// is wrapped in a Position built from the Guid alone.
			string sql="Select A.PositionID From HRMS_RightGroup_Position A Left Outer Join ORG_Position B On A.PositionID = B.ID Where A.GroupID='"+m_id.ToString()+"' Order By B.UnitID,B.Name";
			DbUtils.RunSelectCommand(sql,out dtemp);
			foreach(DataRow row in dtemp.Rows)
				arlist.Add(new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position((Guid)row["PositionID"]));
			return arlist;
		}

		//获得当前权限组内指定组织的职位表（返回一个职位列表）
		public System.Collections.ArrayList Positions(string unitcode)
		{
			System.Collections.ArrayList arlist=new System.Collections.ArrayList();
			DataTable dtemp;
			// The unit code is a prefix match, so '01' also takes units coded '0101'. Links whose
			// position or unit is missing have a null Code and fail the LIKE.
			string sql="Select A.PositionID From HRMS_RightGroup_Position A Left Outer Join ORG_Position B On A.PositionID = B.ID Left Outer Join ORG_Unit C On B.UnitID = C.ID Where A.GroupID='"+m_id.ToString()+"' And C.Code Like '"+EscapeSql(unitcode)+"%' Order By B.UnitID,B.Name";
			DbUtils.RunSelectCommand(sql,out dtemp);
			foreach(DataRow row in dtemp.Rows)
				arlist.Add(new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position((Guid)row["PositionID"]));
			return arlist;
		}

		//删除当前权限组
		public void Delete()
		{
			new RightGroup(m_id);
			DataTable dtemp;
			// Collects every linked position ID as a string so DeletePosition can clear ranges and
			// links for each one before RightManageDBUpdate removes the group itself.
			string sql="Select PositionID From HRMS_RightGroup_Position Where GroupID='"+m_id.ToString()+"'";
			DbUtils.RunSelectCommand(sql,out dtemp);
			int i=0;
			int count=dtemp.Rows.Count;
			string[] pIDs=new string[count];
			foreach(DataRow row in dtemp.Rows)
			{
				pIDs[i]=row["PositionID"].ToString();
				i++;
			}
			this.DeletePosition(pIDs);

			RightManageDBUpdate op=new RightManageDBUpdate();
			op.DeleteRightGroup(m_id.ToString());
		}

		//当前权限组的职位表和现有格命令
		public void SetPositions(string[] pIDs)
		{
			System.Collections.ArrayList arlist=new System.Collections.ArrayList();
			DataTable dtemp;
			// The group's current rights are read first; when there are none the overload without
			// a rights list is called, so RightManageDBUpdate gets either a non-empty list or
			// none.
			string sql="Select RightID From HRMS_RightGroup_Right Where GroupID='"+m_id.ToString()+"'";
			DbUtils.RunSelectCommand(sql,out dtemp);
			foreach(DataRow row in dtemp.Rows)
				arlist.Add((Guid)row["RightID"]);
			if(arlist.Count>0)
			{
				RightManageDBUpdate op=new RightManageDBUpdate();
				op.SetPositions(m_id,pIDs,arlist);
			}
			else
			{
				RightManageDBUpdate op=new RightManageDBUpdate();
				op.SetPositions(m_id,pIDs);
			}
		}

		//修改当前部门的权限表和现有格情况
		public void SetRights(string[] rIDs)
		{
			System.Collections.ArrayList arlist=new System.Collections.ArrayList();
			DataTable dtemp;
			// Mirrors SetPositions: the current positions are read and passed only when at least
			// one exists.
			string sql="Select PositionID From HRMS_RightGroup_Position Where GroupID='"+m_id.ToString()+"'";
			DbUtils.RunSelectCommand(sql,out dtemp);
			foreach(DataRow row in dtemp.Rows)
				arlist.Add((Guid)row["PositionID"]);
			if(arlist.Count>0)
			{
				RightManageDBUpdate op=new RightManageDBUpdate();
				op.SetRights(m_id,rIDs,arlist);
			}
			else
			{
				RightManageDBUpdate op=new RightManageDBUpdate();
				op.SetRights(m_id,rIDs);
			}
		}

		//删除现有格中的权限
		public void DeleteRight(string[] rIDs)
		{
			RightManageDBUpdate op=new RightManageDBUpdate();
			foreach(string rID in rIDs)
			{
				// Null and empty entries are skipped; any other entry must parse as a Guid, or new
				// Guid throws.
				if(rID!=string.Empty & rID!=null)
				{
					// Positions() runs one query for every right ID. For each linked position the
					// range is deleted only when HowRights returns 1, and the position-right link
					// is removed in every case; the group-right link goes last.
					foreach(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position pos in this.Positions())
					{
						if(Right.HowRights(pos.ID,new Guid(rID))==1)//现在属于两个以上权限组
							op.DeleteRange(pos.ID.ToString(),rID);
						op.DeletePositionRight(pos.ID.ToString(),rID.ToString());
					}
					op.DeleteGroupRight(m_id.ToString(),rID);

				}
			}
		}

		//当前权限组内删除职位
		public void DeletePosition(string[] pIDs)
		{
			RightManageDBUpdate op=new RightManageDBUpdate();
			foreach(string pid in pIDs)
			{
				// Rights() runs one query for every position ID. A range is removed only where
				// HowRights returns 1, and the group-position link is removed for each ID.
				foreach(Right right in Rights())
				{
					if(Right.HowRights(new Guid(pid),right.ID)==1)
						op.DeleteRange(pid,right.ID.ToString());
				}
				op.DeleteGroupPosition(m_id.ToString(),pid);
			}
		}

		#endregion

		#region Static Function

		//获得所有的权限组(返回一个权限组列表)
		public static System.Collections.ArrayList List()
		{
			System.Collections.ArrayList arlist=new System.Collections.ArrayList();
			DataTable dtemp;
			string sql = "";
			string tj="";

            // Under the Feven version one fixed group ID is left out of the list.
            K3Version version = HRMSRuntime.DbSetting.K3Version;
            if (version == K3Version.Feven)
            {
                tj="where HRMS_RightGroup.id <> '567FB0E1-F9DF-4C6C-8281-BF4436008E52'";
            }

            // Groups are ordered by GroupType ascending, then by name.
            sql = "Select * From HRMS_RightGroup " + tj + " Order By GroupType ASC,Name ASC";

			DbUtils.RunSelectCommand(sql,out dtemp);
			foreach(DataRow row in dtemp.Rows)
				arlist.Add(new RightGroup(row));
			return arlist;
		}

		//获得一个职位的所属权限组列表
		public static System.Collections.ArrayList List(Guid positionId)
		{
            //包括“CEO权限组”和“经理人权限组”。
            System.Collections.ArrayList arlist = new System.Collections.ArrayList();
            DataTable dtemp;
            string sql = "";
            // Union of three sets: one fixed group always, a second fixed group only when the
            // position has IsPrincipal=1, and every group linked to the position. UNION removes
            // duplicate rows, so a fixed group that is also linked appears once.
            sql += "Select * From HRMS_RightGroup Where ID='FD700B48-F4D7-4807-9EF0-1F1F80688410' Union "+
            "Select * From HRMS_RightGroup Where ID='FD700B48-F4D7-4807-9EF0-1F1F80688411' And (Select Count(*) From Org_Position Where IsPrincipal=1 And Id='" + positionId.ToString() + "') > 0 Union " +
            "Select A.* From HRMS_RightGroup A Inner Join HRMS_RightGroup_Position B On B.GroupID = A.ID Where B.PositionID='" + positionId.ToString() + "'";
            DbUtils.RunSelectCommand(sql, out dtemp);
			foreach(DataRow row in dtemp.Rows)
				arlist.Add(new RightGroup(row));
			return arlist;
		}
		public static bool GetFixedType(Guid gID)
		{
			// Reads the same flag that Type maps to Fixed, without building an instance.
			string sql="Select GroupType From HRMS_RightGroup Where ID = '" + gID.ToString() + "'";
			return DbUtils.GetBooleanValue(DbUtils.RunScalarCommand(sql));
		}

		//HRMS_RightGroup.GroupCalss=0为一般权限组 1为CEO专属权限组 2为经理人专属权限组
		//GroupType字段表示该权限组是否可以修改，就是说是否是系统预留的部分用户权限组
		public static Guid SetGroup(string name,string Description,int groupClass)
		{
			string sql;
			// The ID is generated here and returned. GroupType is always inserted as 0, so a new
			// group reads as Defined, and groupClass goes in unquoted as a number. Names are not
			// checked here; ExistName is the separate check.
			Guid rightGroupId = System.Guid.NewGuid();
			sql="Insert HRMS_RightGroup(ID,Name,Description,GroupType,GroupClass)\r\n"+
				"\t\t\t\t\tValues('"+rightGroupId+"','"+EscapeSql(name)+"','"+EscapeSql(Description)+"',0,"+groupClass+")";
			DbUtils.RunCommand(sql);
			return rightGroupId;
		}

		public static Guid CopyGroup(Guid oldID,string name,string Description,int groupClass)
		{
			RightManageDBUpdate op=new RightManageDBUpdate();
			// All the work, including making the new ID, is done by RightManageDBUpdate.CopyGroup.
			return op.CopyGroup(oldID,name,Description,groupClass);
		}

		public static bool ExistName(string name)
		{
			string sql="Select Count(*) From HRMS_RightGroup Where Name = '"+EscapeSql(name)+"'";
			// Matches on name alone, which suits creating a group. The overload that excludes an
			// ID suits renaming, where the group's own row must not count as a clash.
			int i=DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql),0);
			if(i>0)
				return true;
			else
				return false;
		}

		public static bool ExistName(string name,Guid  id)
		{
			string sql="Select COUNT(1) AS NUM From HRMS_RightGroup Where Name = '"+EscapeSql(name)+"' AND ID<>'"+id+"'";
			int i=DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql),0);
			if(i>0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Like Delete(), this removes the group's positions first so their ranges are cleaned
		/// up.
		/// </summary>
		public static void DeleteGroup(Guid gID)
		{
			new RightGroup(gID);
			DataTable dtemp;
			string sql="Select PositionID From HRMS_RightGroup_Position Where GroupID='"+gID.ToString()+"'";
			DbUtils.RunSelectCommand(sql,out dtemp);
			int i=0;
			int count=dtemp.Rows.Count;
			string[] pIDs=new string[count];
			foreach(DataRow row in dtemp.Rows)
			{
				pIDs[i]=row["PositionID"].ToString();
				i++;
			}

			// This second instance serves only as the target for DeletePosition, which needs the
			// group ID to read the group's rights.
			new RightGroup(gID).DeletePosition(pIDs);
			RightManageDBUpdate op=new RightManageDBUpdate();
			op.DeleteRightGroup(gID.ToString());
		}

		public static DataTable GetPermissions(Guid rightGroupId)
		{
            DataTable dt;
            string sql = @"
					select distinct c.id,STUFF(c.Name, 1, CHARINDEX('-',c.Name,0), '') as name,STUFF(c.Name_CHT, 1, CHARINDEX('-',c.Name_CHT,0), '') as Name_CHT,Name_EN,c.treelevel,c.sequence,c.parentid from HRMS_RightGroup_Right as a 
					join hrms_permissions as c 
					on a.rightid=c.id
					where GroupID=?
					order by sequence
				";

            // The ID is bound to the positional ? through MakeGuidInParam instead of being
            // concatenated. DISTINCT drops repeated links, names lose their prefix up to the first
            // '-', and Name_EN stays whole.
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("gid", rightGroupId));
            return dt;
		}


        /// <summary>
        /// 获取当前登录员工所属最大权限组。
        /// </summary>
        /// <param name="emId">当前登录员工GUID。</param>
        /// <returns>RightGroupClass.OtherGroup为员工所属权限组最大为普通权限组
        /// RightGroupClass.CEOGroup为员工所属权限组中最大权限组为CEO权限组
        /// RightGroupClass.ManagerGroup为员工所属权限组中最大权限组为经理人权限组</returns>
        public static RightGroupClass GetEmployeeGroups(Guid emId)
        {
			// Only manager (1) and CEO (2) classes are read, with the highest first. The code
			// below treats a class value of 2 as CEOGroup and anything else found as ManagerGroup.
			string sql = "Select Distinct E.GroupClass\r\n"+
								"\t\t\t\t\t\t\t\tFrom Org_Position_Employee B \r\n"+
								"\t\t\t\t\t\t\t\tInner Join Org_Position C On B.PositionID = C.ID And C.IsDelete = 0\r\n"+
								"\t\t\t\t\t\t\t\tInner Join HRMS_RightGroup_Position D On C.ID = D.PositionID\r\n"+
								"\t\t\t\t\t\t\t\tInner Join HRMS_RightGroup E On D.GroupID = E.ID\r\n"+
								"\t\t\t\t\t\t\t\tWhere (E.GroupClass = 1 OR E.GroupClass = 2) And B.EmID = ?\r\n"+
								"\t\t\t\t\t\t\t\tOrder by E.GroupClass Desc";

            DataTable dtRightGruopClass;
			// The parameter is bound by position with an empty name. Positions flagged IsDelete=1
			// are ignored, so only live position links count, and an employee with no such links
			// gets OtherGroup.
			DbUtils.RunSelectCommand(sql ,out dtRightGruopClass,DbUtils.MakeGuidInParam("", emId));
			if(dtRightGruopClass.Rows.Count>0)
			{
				if(DbUtils.GetInt32Value(dtRightGruopClass.Rows[0]["GroupClass"],0)==2)//CEO>经理人专属
					return RightGroupClass.CEOGroup;
				else//经理人
					return RightGroupClass.ManagerGroup;
			}

			return RightGroupClass.OtherGroup;
        }
		#endregion
	}


}
