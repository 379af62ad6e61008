using System.ComponentModel;

using DotNetCore.CAP;

using Furion.DependencyInjection;

using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Request;

namespace RenneVik.Earthwork.Service
{
    /// <summary>
    /// 土方运输日志订阅服务接口
    /// </summary>
    [Description("土方运输日志订阅服务接口")]
    public interface IHaulingLogSubscriberService : ISingleton, ICapSubscribe
    {
        /// <summary>
        /// 解析土方运输轨迹记录
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task AnalyzeHaulingAsync(string deviceId, CancellationToken cancellationToken = default);

        /// <summary>
        ///  解析土方运输的运距/油耗
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task AnalyzeOilManHourByTimeAsync(AnalyzeHaulingLogResponse request, CancellationToken cancellationToken = default);

        /// <summary>
        /// 设置土方运输日志
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="cancellationToken">异步取消标记</param>
        /// <returns></returns>
        Task SetAsync(SetHaulingLogRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// 同步土方运输日志
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="cancellationToken">异步取消标记</param>
        /// <returns></returns>
        Task SyncAsync(SyncRequest<SetHaulingLogRequest> request, CancellationToken cancellationToken = default);

        /// <summary>
        /// 删除土方运输日志
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="cancellationToken">异步取消标记</param>
        /// <returns></returns>
        Task DeleteAsync(KeyHaulingLogRequest request, CancellationToken cancellationToken = default);
    }
}
