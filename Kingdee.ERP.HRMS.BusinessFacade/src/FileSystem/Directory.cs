/*
 * Wraps a database-stored folder held only by its id (m_id); every property read or write goes
 * straight to DirectoryDB, so nothing else is cached. Folders are located by parent id plus name,
 * created under a parent, renamed, reparented, and copied recursively with their files. A path
 * such as "//a/b" is resolved by walking down from the root one name at a time, and MathURL builds
 * a URL by recursing up through Parent.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.FileSystem
{
	/// <summary>
	/// Directory 的摘要说明。
	/// </summary>
	public class Directory
	{
		public Directory(Guid dirid)
		{
			m_id = dirid;
		}
		public Directory(Directory pdir,string dirname)
		{
			// Looks up the child called dirname beneath pdir and keeps its id.
			m_id = Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.GetDirectoryID(pdir.ID,dirname);
		}

		public DirectoryCollection SubFolders
		{
			get
			{
				// Each access runs a fresh query, so repeated reads go back to the database.
				DataTable dt = Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.GetSubDirectorys(m_id);
				return new DirectoryCollection(dt);
			}
		}

		public FileCollection Files
		{
			get
			{
				DataTable dt = Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.GetFiles(m_id);
				return new FileCollection(dt);
			}
		}

		/// <summary>
		/// 将当前对象复制到指定路径中。
		/// </summary>
		/// <param name="destination">
		/// 目标目录的路径。
		/// </param>
		/// <returns>
		/// 与 destination 具有相同名称的复制目录，这取决于该 destination。
		/// </returns>
		public Directory CopyTo(Directory destination)
		{
			//目标已经存在
			if (Exists(destination,Name))
			{
				// When a folder of the same name already exists under destination, nothing is
				// copied and null is returned.
				return null;
			}

			// The target folder is created first so files and subfolders have a place to go. Each
			// subfolder then recurses depth-first into it.
			Directory destdir = CreateDirectory(destination,Name);
			foreach (File file in Files)
			{
				file.CopyTo(destdir);
			}

			foreach (Directory dir in SubFolders)
			{
				dir.CopyTo(destdir);
			}
			return destdir;
		}

		/// <summary>
		/// 复制源目录到目标目录。
		/// </summary>
		public static void CopyTo(Directory source, Directory destination)
		{
			source.CopyTo(destination);
		}
		/// <summary>
		/// 移动目录，并且将目录下所有的对像转移到新路径
		/// </summary>
		/// <param name="source">
		///		源目录 
		/// </param>
		/// <param name="destination">
		///		目的路径
		/// </param>
		public static void Move(Directory source,Directory destination)
		{
            // Only this folder's parent link is rewritten. Its files and subfolders are fetched by
            // its own id, so they move with it.
            source.Parent = destination;
		}


		#region 属性

		/// <summary>
		/// 文件夹标识号
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_id;
			}
			set
			{
				// Assigning ID points this wrapper at a different folder; no database write
				// happens.
				m_id = value;
			}
		}

		/// <summary>
		/// 文件夹下的子文件夹
		/// </summary>
		public DirectoryCollection SubDirectorys
		{
			get
			{
				// Runs the same query as SubFolders.
				DataTable dt = Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.GetSubDirectorys(m_id);
				return new DirectoryCollection(dt);
			}
			set
			{
				throw new Exception("not completed");
			}
		}	
		#endregion	

		#region 方法
		/// <summary>
		/// 取得子文件夹
		/// </summary>
		/// <param name="dirname">
		///		目录名称
		/// </param>
		/// <returns></returns>
		public Directory GetDirectory(string dirname)
		{
			return new Directory(this,dirname);
		}

		/// <summary>
		/// 创建子文件夹
		/// </summary>
		/// <param name="dirname">
		///		子文件夹名称
		/// </param>
		/// <returns>
		///		返回建立的子文件夹。
		/// </returns>
		public Directory CreateDirectory(string dirname)
		{
			Guid subdirid = Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.NewDirectory(dirname,m_id);
			return new Directory(subdirid);
		}
		/// <summary>
		/// 返回是否存在此子文件夹
		/// </summary>
		/// <param name="pdir"> 父文件夹 </param> 
		/// <param name="dirname">子文件夹名称</param>
		/// <returns>
		///		存在返回true,否则返回false
		/// </returns>
		public static bool Exists(Directory pdir,string dirname)
		{
			return Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.DirectoryExist(pdir.ID,dirname);
		}
		/// <summary>
		/// 通过完整路径返回此文件夹
		/// </summary>
		/// <param name="dirpath">
		///		文件夹完整路径
		/// </param>
		/// <returns>
		///		返回是否存在此文件夹
		/// </returns>
		public static bool Exists(string dirpath)
		{
			// The path must contain "//", or an exception is thrown. For example, "//a/b" becomes
			// "a/b" after every "//" is removed, then splits into ["a","b"]. The loop checks that
			// "a" exists under the root and that "b" exists under "a".
			if (System.Text.RegularExpressions.Regex.Match(dirpath,@"//(.*)").Success)
			{
				Guid pdirid = Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.GetRootDirectoryID();
				
				string[] dirnames = System.Text.RegularExpressions.Regex.Split(System.Text.RegularExpressions.Regex.Replace(dirpath,@"//",""),@"/");
				for (int i = 0;i < dirnames.Length; i++)
				{
					if (!Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.DirectoryExist(pdirid,dirnames[i]))
					{
						return false;
					}
					// Descends to the child just found, so the next name is checked beneath it.
					pdirid = Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.GetDirectoryID(pdirid,dirnames[i]);
				}
				return true;
			}
			else
			{
				throw new Exception(@"无法处理字符串");
			}
		}

		/// <summary>
		/// 创建一个文件夹
		/// </summary>
		/// <param name="pdir">
		///		要创建目录的父目录
		/// </param>
		///<param name="dirname">
		///		要创建目录的名称
		///</param>
		/// <returns>
		///		返回指定的 <see cref="Directory"/> 对象
		/// </returns>
		public static Directory CreateDirectory(Directory pdir,string dirname)
		{
			Guid dirid = Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.NewDirectory(dirname,pdir.ID);
			return new Directory(dirid);
		}
		/// <summary>
		/// 取得根文件夹
		/// </summary>
		/// <returns></returns>
		public static Directory GetRootDirectory()
		{
			return new Directory(Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.GetRootDirectoryID());			
		}


		public string MathURL
		{
			get
			{
				// Recurses up to the root, querying name and parent at each level. The root gives
				// "/KDFlow/FileSystem/Root/", a child "a" gives ".../Root/a/", and its child "b"
				// gives ".../Root/a/b/".
				if (!IsRootDirectory(this))
				{
					return Parent.MathURL + this.Name + "/";
				}
				else
				{
					return "/KDFlow/FileSystem/Root/";
				}
			}
		}

		/// <summary>
		/// 设置或者得到文件夹名称
		/// </summary>
		public string Name
		{
			get
			{
				// Read from the database on every access; the setter writes immediately.
				return Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.GetDirectoryName(m_id);
			}
			set
			{
				Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.SetDirectoryName(m_id,value);
			}
		}
		/// <summary>
		/// 设置或者得到文件夹的父文件夹
		/// </summary>
		public Directory Parent
		{
			get
			{
				// Returns a new wrapper around the parent id each time, so the result is never the
				// same object.
				Guid pdirid = Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.GetParentID(m_id);
				return new Directory(pdirid);
			}
			set
			{
				Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.SetDirectoryParentID(m_id,value.m_id);
			}
		}

		#endregion
		
		/// <summary>
		/// 是否是根文件夹,既是父文件夹id为Nul
		/// </summary>
		public static bool IsRootDirectory(Directory dir)
		{
			return Kingdee.ERP.HRMS.DataAccess.FileSystemDB.DirectoryDB.IsRootDirectory(dir.ID);
		}

		/// <summary>
		/// 得到一个文件夹
		/// </summary>
		/// <param name="pdir">
		///		父文件夹
		/// </param>
		/// <param name="dirname">
		///		指定文件夹名称
		/// </param>
		/// <returns></returns>
		public static Directory GetDirectory(Directory pdir,string dirname)
		{
			return new Directory(pdir,dirname);
		}


		#region 私有变量
		/// <summary>
		/// 当前文件夹id
		/// </summary>
		private Guid m_id; 
		#endregion
	}
}
