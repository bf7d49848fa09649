/*
 * Wraps one file-system record that is identified by a Guid. Its properties read and write the
 * record's name, parent directory and stored disk path through FileDB on each access; the id is
 * the only state held in memory. The creation overloads place the content in the folder returned
 * by FileSystemSettings.GetFolder. One copies a physical file there, the other writes a DataSet as
 * XML. Either way it picks a file name not yet on disk by appending a counter, registers the new
 * record with FileDB.NewFile and returns a File for the new id. CopyTo goes through that creation
 * path, while MoveTo only changes the record's parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Kingdee.ERP.HRMS.DataAccess.FileSystemDB;


namespace Kingdee.ERP.HRMS.BusinessFacade.FileSystem
{
    public class File
    {
        /// <summary>
        /// Every property resolves its data from this id at the time of the call, so changing ID
        /// makes the same object point at another record.
        /// </summary>
        private Guid m_id;

        public File(Guid id)
        {
            m_id = id;
        }


        public Guid ID
        {
            get
            {
                return m_id;
            }

            set
            {
                m_id = value;
            }
        }

        public string FileURL
        {
            get
            {
                return FileSystemSettings.GetMapPath(this);
            }
        }

        public Directory Parent
        {
            get
            {
                // Each read builds a new Directory from the stored parent id, so two reads return
                // distinct objects for the same parent.
                Guid parentDirectoryId = FileDB.GetParentID(m_id);
                return new Directory(parentDirectoryId);
            }
            set
            {
                FileDB.SetParentID(m_id, value.ID);
            }
        }

        public string FilePath
        {
            get
            {
                // This is the disk path stored when the file was created, which may carry a
                // counter that Name does not.
                return FileDB.GetFileRealPath(m_id);
            }
            set
            {
                FileDB.SetFileRealPath(m_id,value);
            }
        }

        public FileInfo RealFileInfo
        {
            get 
            {
                // Built fresh from FilePath on every read; NewFile(Directory, File) uses it as the
                // copy source.
                return new FileInfo(this.FilePath);
            }
        }

        public string Name
        {
            get
            {
                return FileDB.GetFileName(m_id);
            }
            set
            {
                FileDB.SetFileName(m_id, value);
            }
        }

        /// <summary>
        /// Copies the physical file into the storage folder and creates a second record under pdir;
        /// the original record and file are untouched.
        /// </summary>
        public File CopyTo(Directory pdir)
        {
            File ret = File.NewFile(pdir, this);
            return ret;
        }

        public void MoveTo(Directory pdir)
        {
            // Only the parent id in the record changes; the file on disk stays at the same path.
            this.Parent = pdir;
        }

        //用于新建文件
        public static File NewFile()
        {
            throw new Exception("not completed");
        }

        //新建文件时用于指定文件所在文件区
        public static File NewFile(Directory dir)
        {
            throw new Exception("To be suplied");
        }

        public void Delete()
        {
            throw new Exception("To be suplied");
        }

        public void UnDelete()
        {
            throw new Exception("To be suplied");
        }

        public void Drop()
        {
            // The disk file is deleted before its record, and both steps run only when the stored
            // path currently exists.
            if (System.IO.File.Exists(this.FilePath))
            {
                // 删除本地文件
                System.IO.File.Delete(this.FilePath);
                // 删除记录
                FileDB.DropFile(m_id);
            }
        }

        //用于将文件流保存,并增加文件系统记录
        public static File NewFile(Directory pdir, System.IO.Stream steam, String filename)
        {
            throw new Exception("To be supplied");
        }

        //内部函数,用于定制
        public static File NewFile(Directory pdir, File file)
        {
            return File.NewFile(pdir, file.RealFileInfo);
        }

        //内部函数,用于定制
        public static File NewFile(Directory pdir, FileInfo file)
        {
            DirectoryInfo pdirectoryFolder = FileSystemSettings.GetFolder();
            // Strips any client-side folder part, so the name is stored without it.
            string fileName = ConvertFileName(file.Name);
            string localFilePath = pdirectoryFolder.FullName + fileName;
            int i = 0;
            while (System.IO.File.Exists(localFilePath))
            {
                // Example: if "report.doc" exists, the loop tries "report0.doc", then
                // "report1.doc", until a free name is found.
                localFilePath = pdirectoryFolder.FullName + Path.GetFileNameWithoutExtension(fileName) + i++ + Path.GetExtension(fileName);
            }
            if (!System.IO.File.Exists(localFilePath))
            {
                file.CopyTo(localFilePath);
                // The record gets the unnumbered name, so Name may show "report.doc" while
                // FilePath ends in "report0.doc".
                Guid newId = FileDB.NewFile(pdir.ID, fileName, localFilePath);
                return new File(newId);
            }
            else
            {
                throw new Exception("添加失败");
            }
        }

       /// <summary>
       /// 保存数据集数据
       /// </summary>
       /// <param name="pdir"></param>
       /// <param name="ds"></param>
       /// <returns></returns>
        public static File NewFile(Directory pdir, DataSet ds)
        {
            DirectoryInfo pdirectoryFolder = FileSystemSettings.GetFolder();
            // The DataSet's own name becomes the file name, so "Emp" gives "Emp.xml".
            string fileName = ds.DataSetName + ".xml";
            string localFilePath = pdirectoryFolder.FullName + fileName;
            int i = 0;
            while (System.IO.File.Exists(localFilePath))
            {
                // Example: with "Emp.xml" taken this tries "Emp0.xml", then "Emp1.xml"; unlike the
                // FileInfo overload, the stored name follows the numbered one.
                fileName = ds.DataSetName + i++.ToString() + ".xml";
                localFilePath = pdirectoryFolder.FullName + fileName;
            }
            if (!System.IO.File.Exists(localFilePath))
            {
                ds.WriteXml(localFilePath);
                Guid newId = FileDB.NewFile(pdir.ID, fileName, localFilePath);
                return new File(newId);
            }
            else
            {
                throw new Exception("To be suplied");
            }

        }

       

        //-- 私有函数 内部使用
        private static string GetFileBaseName(string filename)
        {
            return Path.GetFileNameWithoutExtension(filename);

        }

        private static string GetFileExtendName(string filename)
        {
            return Path.GetExtension(filename);
        }

        private static string ConvertFileName(string clientfilefullname)
        {
            // The greedy pattern removes everything up to the last backslash, so "C:\docs\a.txt"
            // becomes "a.txt"; forward slashes are left as they are, and a name without a
            // backslash is returned unchanged.
            return Regex.Replace(clientfilefullname, @"(.*)\\", "");
        }

    }
}
