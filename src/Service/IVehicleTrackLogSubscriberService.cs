using System.ComponentModel;

using DotNetCore.CAP;

using Furion.DependencyInjection;

using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Request;

namespace RenneVik.Earthwork.Service
{
    /// <summary>
    /// 车辆行驶轨迹订阅服务接口
    /// </summary>
    [Description("车辆行驶轨迹订阅服务接口")]
    public interface IVehicleTrackLogSubscriberService : ISingleton, ICapSubscribe
    {
        /// <summary>
        /// 获取设备的实时数据
        /// </summary>
        Task GetVehicleTrackLogAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// 解析设备的实时数据
        /// </summary>
        Task AnalyzeVehicleTrackLogAsync(AnalyzeVehicleTrackLogResponse request, CancellationToken cancellationToken = default);

        /// <summary>
        /// 设置车辆行驶轨迹
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="cancellationToken">异步取消标记</param>
        /// <returns></returns>
        Task SetAsync(SetVehicleTrackLogRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// 同步车辆行驶轨迹
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="cancellationToken">异步取消标记</param>
        /// <returns></returns>
        Task SyncAsync(SyncRequest<SetVehicleTrackLogRequest> request, CancellationToken cancellationToken = default);

        /// <summary>
        /// 删除车辆行驶轨迹
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="cancellationToken">异步取消标记</param>
        /// <returns></returns>
        Task DeleteAsync(KeyVehicleTrackLogRequest request, CancellationToken cancellationToken = default);
    }
}
