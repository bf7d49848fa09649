/*
 * Declares delegates that take a DateTime or a Boolean, and an interface whose one method executes
 * a ClientSchedule.
 */
using System;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.ClientCommon
{
    public delegate void UpdateDateTimeHandler(DateTime dt);

    public delegate void SetNetwareIconHandler(Boolean online);

    public interface IClientScheduleService
    {
        void Execute(ClientSchedule schedule);
    }
}
