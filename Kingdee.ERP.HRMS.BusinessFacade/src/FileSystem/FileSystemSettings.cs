/*
 * Picks the folder that receives an uploaded file by walking numbered subfolders under the
 * file-system root, creating any that are missing, and stopping at the first one that holds fewer
 * than 2000 files.
 */
using System;
using System.IO;
using System.Web;

using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.FileSystem
{
	/// <summary>
	/// 文件系统设置
	/// </summary>
	public class FileSystemSettings
	{
		public FileSystemSettings()
		{
		}

		public static string GetFileSystemRootRealPath()
		{
			throw new Exception("To be supplied");
		}

		/// <summary>
		/// 获得上传文件的存放目录（若存放目录下相应的文件夹总数超过规定数量则建立新的相应的文件夹）
		/// </summary>
		/// <returns></returns>
		public static DirectoryInfo GetFolder()
		{
			string subFolderRealName;
			string FileSystemRootRealPath = GetFileSystemRootRealPath();
			// Tries folders 10001 through 99998 in order; if every one is full, the method throws
			// "Overflow".
			for (int i = 10001; i < 99999; i++)
			{
				// The number is appended with no separator, so the root path must already end with
				// one.
				subFolderRealName = FileSystemRootRealPath + i.ToString();

				if (!System.IO.Directory.Exists(subFolderRealName))
				{
					System.IO.Directory.CreateDirectory(subFolderRealName);
				}

				DirectoryInfo curfile = new DirectoryInfo(subFolderRealName);

				// Only files are counted, not subdirectories.
				if (curfile.GetFiles().Length < 2000)
				{
					return curfile;
				}
			}
			throw new Exception("Overflow");
		}
		
		public static string GetMapPath(File file)
		{
			throw new Exception("To be supplied");
		}

		public static Directory Root
		{
			get
			{
				return Directory.GetRootDirectory();
			}
		}
	}
}
