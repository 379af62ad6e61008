/*
 * Exposes vehicle track points to remote callers. Each point, as written through the inherited
 * ISetClient<SetVehicleTrackLogRequest>, carries a device serial, start and end times held as long
 * values, computed latitude and longitude, a speed and two oil-level readings.
 */
using RenneVik.Client;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

namespace RenneVik.Earthwork.Client;

/// <summary>
/// 车辆行驶轨迹访问客户端类
/// </summary>
[Description("车辆行驶轨迹访问客户端类")]
public interface IVehicleTrackLogClient : ISetClient<SetVehicleTrackLogRequest>, ITransient
{
    [DisplayName("获取车辆行驶轨迹分页列表")]
    Task<IPagedList<VehicleTrackLogItemResponse>> PageAsync(PageVehicleTrackLogRequest request, CancellationToken cancellationToken = default);

    [DisplayName("获取车辆行驶轨迹列表")] 
    Task<IEnumerable<VehicleTrackLogItemResponse>> GetListAsync(ListVehicleTrackLogRequest request, CancellationToken cancellationToken = default);

    [DisplayName("获取单条车辆行驶轨迹对象实例")] 
    Task<VehicleTrackLogResponse> GetAsync(KeyVehicleTrackLogRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Sync wraps the same per-point SetVehicleTrackLogRequest that single writes use.
    /// </summary>
    Task<bool> SyncAsync(SyncRequest<SetVehicleTrackLogRequest> request, CancellationToken cancellationToken = default);

    [DisplayName("删除车辆行驶轨迹")] 
    Task<bool> DeleteAsync(KeyVehicleTrackLogRequest request, CancellationToken cancellationToken = default);
}
