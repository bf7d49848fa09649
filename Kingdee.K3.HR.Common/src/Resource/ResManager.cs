using System;

namespace Kingdee.K3.HR.Common.Resource
{
    /// <summary>
    /// 子系统类型(多语言资源的分类)
    /// </summary>
    public enum SubSystemType
    {
        HR,
        BaseHR,
        K3ENT,
        BOS,
        BDS,
        FORM,
        PM,
        STANDARD
    }

    /// <summary>
    /// 当前语言
    /// </summary>
    public static class ResourceProxy
    {
        [ThreadStatic]
        private static string language;

        /// <summary>
        /// 当前线程的语言(CHS/CHT/EN)，未设置时为CHS
        /// </summary>
        public static string Language
        {
            get { return language ?? "CHS"; }
            set { language = value; }
        }

        /// <summary>
        /// 按编号(如 R10061)取资源文本；没有资源表(不随程序提供)时，文本就是编号本身
        /// </summary>
        public static string GetResource(string resourceID, object[] args)
        {
            return resourceID;
        }

        /// <summary>
        /// 工具栏按钮的图片(ResManager.LoadBarImages)
        /// </summary>
        public static void LoadBarImages(DevExpress.XtraBars.BarManager barManager)
        {
            ResManager.LoadBarImages(barManager);
        }
    }

    /// <summary>
    /// 多语言文本：没有资源文件时返回调用处给出的中文文本
    /// </summary>
    public static class ResManager
    {
        /// <summary>
        /// 给出参数时按 string.Format 填入文本
        /// </summary>
        public static string LoadKDString(string text, string resourceID, string language, SubSystemType subSystem, params object[] args)
        {
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }

        /// <summary>
        /// 当前语言的文本
        /// </summary>
        public static string LoadKDString(string text, string resourceID)
        {
            return text;
        }

        /// <summary>
        /// 指定语言的文本
        /// </summary>
        public static string LoadKDString(string text, string resourceID, string language)
        {
            return text;
        }

        /// <summary>
        /// 当前语言的文本
        /// </summary>
        public static string LoadKDString(string text, string resourceID, SubSystemType subSystem, params object[] args)
        {
            return LoadKDString(text, resourceID, ResourceProxy.Language, subSystem, args);
        }

        /// <summary>
        /// 当前语言的文本，按 string.Format 填入参数
        /// </summary>
        public static string LoadResFormat(string text, string resourceID, SubSystemType subSystem, params object[] args)
        {
            return string.Format(LoadKDString(text, resourceID, subSystem), args);
        }

        /// <summary>
        /// 图片资源：程序目录下 Images 文件夹中同名的 .png/.gif/.jpg/.bmp 文件；没有时返回 null
        /// </summary>
        public static System.Drawing.Image LoadImage(string name)
        {
            foreach (string extension in new string[] { ".png", ".gif", ".jpg", ".bmp" })
            {
                string path = System.IO.Path.Combine(System.IO.Path.Combine(Kingdee.K3.HR.Common.Environment.AppPath, "Images"), name + extension);
                if (System.IO.File.Exists(path))
                    return System.Drawing.Image.FromFile(path);
            }
            return null;
        }

        /// <summary>
        /// 工具栏按钮的图片：按钮的 Tag 为图片名(LoadImage)
        /// </summary>
        public static void LoadBarImages(DevExpress.XtraBars.BarManager barManager)
        {
            foreach (DevExpress.XtraBars.BarItem item in barManager.Items)
            {
                string name = item.Tag as string;
                if (!string.IsNullOrEmpty(name))
                {
                    System.Drawing.Image image = LoadImage(name);
                    if (image != null)
                        item.Glyph = image;
                }
            }
        }
    }
}
