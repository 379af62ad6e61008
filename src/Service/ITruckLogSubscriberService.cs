/*
 * Subscriber contract marked with Furion's ISingleton and CAP's ICapSubscribe interfaces, carrying
 * one truck position write operation.
 */
using System.ComponentModel;

using DotNetCore.CAP;

using Furion.DependencyInjection;

using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

namespace RenneVik.Earthwork.Service
{
    /// <summary>
    /// 土方车工作日志订阅服务接口
    /// </summary>
    [Description("土方车工作日志订阅服务接口")]
    public interface ITruckLogSubscriberService : ISingleton, ICapSubscribe
    {
        /// <summary>
        /// Unlike ITruckLogService.WriteAsync, this returns a plain Task with no bool result.
        /// </summary>
        Task WriteAsync(SetTruckPositionRequest request, CancellationToken cancellationToken = default);
    }
}
