/*
 * Holds the last server time pushed by the client and notifies subscribers each time it is set.
 * Reading ServerDateTime before any value is set throws a ServerException. ClientDateTime is
 * simply the local clock.
 */
using System;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.ExceptionHandle;

namespace Kingdee.K3.HR.ClientCommon
{
	/// <summary>
	/// 时间信息的帮助类，用于获取服务器和时间等内容
	/// </summary>
	public static class KDDateTime
	{
		public static event UpdateDateTimeHandler OnUpdateDateTime;
		public static DateTime? serverDateTime;
		public static DateTime ServerDateTime
		{
			get
			{
				if (serverDateTime != null)
				{
					return (DateTime)serverDateTime;
				}
				else
				{
					// An unset value is treated as the middle-tier server being unreachable, so
					// reads fail instead of returning a default date.
					throw new ServerException(ResManager.LoadKDString("中间层服务器不可用。", "005034000059", SubSystemType.HR));
				}
			}
			set
			{
				serverDateTime = value;
				if (OnUpdateDateTime != null)
				{
					// Subscribers receive the value just stored; with no subscribers the setter
					// only stores it.
					OnUpdateDateTime((DateTime)serverDateTime);
				}
			}
		}
		public static DateTime ClientDateTime
		{
			get { return DateTime.Now; }
		}
	}
}
