using System.ComponentModel;

using DotNetCore.CAP;

using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Request;
using RenneVik.Service;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// 车辆行驶轨迹服务接口
/// </summary>
[Description("车辆行驶轨迹服务接口")]
public interface IVehicleTrackLogService : IService
{
    /// <summary>
    /// 获取设备的实时数据
    /// </summary>
    [DisplayName("获取设备的实时数据")]
    Task<IEnumerable<AnalyzeVehicleTrackLogResponse>> GetVehicleTrackLogAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// 解析设备的实时数据
    /// </summary>
    [DisplayName("解析设备的实时数据")]
    Task<string> AnalyzeVehicleTrackLogAsync(AnalyzeVehicleTrackLogResponse request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取车辆行驶轨迹分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取车辆行驶轨迹分页列表")]
    Task<IPagedList<VehicleTrackLogItemResponse>> PageAsync(PageVehicleTrackLogRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取车辆行驶轨迹列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取车辆行驶轨迹列表")]
    Task<IEnumerable<VehicleTrackLogItemResponse>> GetListAsync(ListVehicleTrackLogRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条车辆行驶轨迹对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取单条车辆行驶轨迹对象实例")]
    Task<VehicleTrackLogResponse> GetAsync(KeyVehicleTrackLogRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置车辆行驶轨迹
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("设置车辆行驶轨迹")]
    Task<bool> SetAsync(SetVehicleTrackLogRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步车辆行驶轨迹
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("同步车辆行驶轨迹")]
    Task<bool> SyncAsync(SyncRequest<SetVehicleTrackLogRequest> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除车辆行驶轨迹
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("删除车辆行驶轨迹")]
    Task<bool> DeleteAsync(KeyVehicleTrackLogRequest request, CancellationToken cancellationToken = default);
}
