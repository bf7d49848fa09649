using System;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.HR.Base
{
	/// <summary>
	/// 页面词条资源（KDBasePage.Resources）：按页面类型和语言读取的资源集合，加上语言标识
	/// </summary>
	public class PageResource : ResourcesCollection
	{
		public PageResource(Type owner)
			: base(owner)
		{
		}

		/// <summary>
		/// 语言标识（小写），例如 zh-chs、zh-cht、en
		/// </summary>
		public string CultureName
		{
			get { return this.Culture.Name.ToLower(); }
		}
	}
}
