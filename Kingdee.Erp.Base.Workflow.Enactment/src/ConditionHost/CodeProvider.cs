/*
 * Stores and loads condition script files for a script host, keyed by a container id taken from a
 * moniker. Each call runs ParseMoniker first to split the moniker into that id and a file name.
 * The put methods write the content to a file under a fixed cache folder, then insert or update
 * the t_WfRunScript row with that id, choosing columns by the file name's suffix. The get methods
 * read the matching column back, and the delete methods do nothing.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Vsa.Hosting;

using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Model;

namespace Kingdee.Erp.Base.Workflow.Enactment.ConditionHost
{
	/// <summary>
	/// 满足接口ICodeProvider，用于完成工作流条件应用接口
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	internal class CodeProvider : ICodeProvider
	{
		/// <summary>
		/// Set only by the second constructor; no method shown reads it.
		/// </summary>
		Condition _condition = null;
		public CodeProvider()
		{
		}

		public CodeProvider(Condition condition)
		{
			_condition = condition;
		}

		#region ICodeProvider 成员

		public void PutSourceCode(string moniker, string sourceCode)
		{
			if (moniker == null)
				throw new ArgumentNullException("moniker");
			if (sourceCode == null)
				throw new ArgumentNullException("sourceCode");
			string name;
			string cname = this.ParseMoniker(moniker, out name);
			// An empty container segment leaves no row to address, so the call returns without
			// writing a file or touching the database.
			if (cname == string.Empty)
				return;

			// The Imports header is added before both writes, so the cache file and the stored
			// text carry it, and GetSourceCode later returns the prefixed text.
			sourceCode = "\r\n\r\nImports Kingdee.Erp.Base.Workflow.Enactment\r\n\t\t\t\t\r\n" + sourceCode;

			#region 写源码文件
			FileStream fs = new FileStream("E:\\FileCache\\" + name, FileMode.Create, FileAccess.Write, FileShare.None);
			// UnicodeEncoding writes UTF-16 little-endian, so the file begins with that byte-order
			// mark.
			StreamWriter sw = new StreamWriter(fs, new UnicodeEncoding());
			sw.Write(sourceCode);
			sw.Close();
			fs.Close();
			#endregion

			#region 写入数据库中
			// This lookup chooses between INSERT and UPDATE: a null result means no row exists yet
			// for this container id.
			object existingId = DbUtils.RunScalarCommand(
				@"
					SELECT FContainerId
						FROM t_WfRunScript
							WHERE (FContainerId = ?) 
					",
				 DbUtils.MakeVarCharInParam("", cname, 36)
				);
			string sql;
			if (existingId == null)
				sql = @"
						INSERT INTO t_WfRunScript
							({0},{1},FContainerId,FIsDirty)
						VALUES (?,?,?,0)
					";
			else
				sql = @"
						UPDATE t_WfRunScript SET
							{0}=?, {1}=?, FIsDirty=0
						WHERE (FContainerId=?)
					";
			// Only names ending in "vsaproj" go to the project columns; any other source name is
			// stored as condition source.
			if (name.EndsWith("vsaproj"))
				sql = string.Format(sql, "FProjectName", "FProjectText");
			else
				sql = string.Format(sql, "FSourceName", "FConditionSource");

			// The parameters bind by position, and both statement forms take them in the same
			// order: name, content, container id.
			DbUtils.RunCommand(
				sql,
				DbUtils.MakeNVarCharInParam("", name, 50),
				DbUtils.MakeLongVarWCharInParam("", sourceCode),
				DbUtils.MakeVarCharInParam("", cname, 36)
				);
			#endregion
		}

		public void PutBinaryCode(string moniker, byte[] binaryCode)
		{
			if (moniker == null)
				throw new ArgumentNullException("moniker");
			if (binaryCode == null)
				throw new ArgumentNullException("binaryCode");
			string name;
			string cname = this.ParseMoniker(moniker, out name);
			if (cname == string.Empty)
				return;

			#region 写原生 MSIL文件
			FileStream fs = new FileStream("E:\\FileCache\\" + name, FileMode.Create, FileAccess.Write, FileShare.None);
			fs.Write(binaryCode, 0, binaryCode.Length);
			fs.Close();
			#endregion

			#region 写入数据库
			object existingId = DbUtils.RunScalarCommand(
				@"
					SELECT FContainerId
						FROM t_WfRunScript
							WHERE (FContainerId = ?) 
					",
				 DbUtils.MakeVarCharInParam("", cname, 36)
				);
			string sql;
			// Binary writes set FIsDirty to 1, while PutSourceCode sets it to 0, so the flag shows
			// which kind of write last touched the row.
			if (existingId == null)
				sql = @"
						INSERT INTO t_WfRunScript
							({0}, {1}, FContainerId, FIsDirty)
						VALUES (?,?,?,1)
					";
			else
				sql = @"
						UPDATE t_WfRunScript SET
							{0}=?, {1}=?, FIsDirty=1
						WHERE (FContainerId=?)
					";
			// Only names ending in "dll" use the Dll columns; every other binary name falls
			// through to the Pdb columns.
			if (name.EndsWith("dll"))
				sql = string.Format(sql, "FDllName", "FDllBinary");
			else
				sql = string.Format(sql, "FPdbName", "FPdbBinary");

			DbUtils.RunCommand(
				sql,
				DbUtils.MakeNVarCharInParam("", name, 50),
				DbUtils.MakeLongVarBinaryInParam("", binaryCode),
				DbUtils.MakeVarCharInParam("", cname, 36)
				);
			#endregion
		}

		public string GetSourceCode(string moniker)
		{
			if (moniker == null)
				throw new ArgumentNullException("moniker");
			string name;
			string cname = this.ParseMoniker(moniker, out name);
			// An empty container or a missing row yields an empty string here, whereas
			// GetBinaryCode returns null in both cases.
			if (cname == string.Empty)
				return string.Empty;
			string sql = @"
					SELECT {0}
						FROM t_WfRunScript
							WHERE (FContainerId = ?) 
					";
			if (name.EndsWith("vsaproj"))
				sql = string.Format(sql, "FProjectText");
			else
				sql = string.Format(sql, "FConditionSource");

			object storedSource = DbUtils.RunScalarCommand(
				sql,
				DbUtils.MakeVarCharInParam("", cname, 36)
				);

			if (storedSource == null)
				return string.Empty;
			return DbUtils.GetStringValue(storedSource);
		}

		public byte[] GetBinaryCode(string moniker)
		{
			if (moniker == null)
				throw new ArgumentNullException("moniker");
			string name;
			string cname = this.ParseMoniker(moniker, out name);
			if (cname == string.Empty)
				return null;
			string sql = @"
					SELECT {0}
						FROM t_WfRunScript
							WHERE (FContainerId = ?) 
					";
			if (name.EndsWith("dll"))
				sql = string.Format(sql, "FDllBinary");
			else
				sql = string.Format(sql, "FPdbBinary");

			object storedBinary = DbUtils.RunScalarCommand(
				sql,
				DbUtils.MakeVarCharInParam("", cname, 36)
				);

			// A null scalar means no row exists for this container id.
			if (storedBinary == null)
				return null;
			return DbUtils.GetBinaryValue(storedBinary);
		}

		public void DeleteSourceCode(string moniker)
		{
		}


		public void DeleteBinaryCode(string moniker)
		{
		}

		#endregion

		/// <summary>
		/// Splits on both '/' and '.', so the moniker needs at least eight pieces or the indexing
		/// throws; for "a/b/c/d/e/X/F.dll" the pieces are a,b,c,d,e,X,F,dll, so "X" is returned and
		/// name becomes "F.dll".
		/// </summary>
		private string ParseMoniker(string moniker, out string name)
		{
			string fileCtype;
			char[] cs = new char[] { '/', '.' };
			string[] strs = moniker.Split(cs);
			fileCtype = strs[5];
			name = strs[6] + "." + strs[7];
			return fileCtype;
		}
	}
}
