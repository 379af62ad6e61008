/*
 * Gives remote access to work areas. Besides the shared page, list, get, sync and delete calls, it
 * can sync one area's geofence by a raw long id. It can also update an area's OutId, where the
 * KeyValue<long, int> pair matches the long Id and int OutId types of SetBaseWorkAreaRequest.
 */
using RenneVik.Client;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

namespace RenneVik.Earthwork.Client;

/// <summary>
/// 作业面管理访问客户端类
/// </summary>
[Description("作业面管理访问客户端类")]
public interface IWorkAreaClient : ISetClient<SetWorkAreaRequest>, ITransient
{
    /// <summary>
    /// 作业面统计详细信息导出
    /// </summary>
    [DisplayName("作业面统计详细信息导出")]
    Task<bool> SyncGeoFenceAsync(long id, CancellationToken cancellationToken = default);

    /// <summary>
    /// 更新工作区域的外部关联ID（OutId）
    /// </summary>
    [DisplayName("更新工作区域的外部关联ID（OutId）")]
    Task<bool> UpdateOutIdAsync(KeyValue<long, int> item, CancellationToken cancellationToken = default);

    [DisplayName("获取作业面管理分页列表")]
    Task<IPagedList<WorkAreaItemResponse>> PageAsync(PageWorkAreaRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// ListWorkAreaRequest has no properties, so this call receives no filter fields from its
    /// request.
    /// </summary>
    [DisplayName("获取作业面管理列表")]
    Task<IEnumerable<WorkAreaItemResponse>> GetListAsync(ListWorkAreaRequest request, CancellationToken cancellationToken = default);

    [DisplayName("获取单条作业面管理对象实例")]
    Task<WorkAreaResponse> GetAsync(KeyWorkAreaRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetWorkAreaRequest> request, CancellationToken cancellationToken = default);

    [DisplayName("删除作业面管理")]
    Task<bool> DeleteAsync(KeyWorkAreaRequest request, CancellationToken cancellationToken = default);
}
