/*
 * Sets out the remote contract for earthwork hauling log records with the same shape as the dump
 * truck client: paging, listing, single lookup, sync and delete. Single writes come from the
 * inherited ISetClient<SetHaulingLogRequest>.
 */
using RenneVik.Client;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

namespace RenneVik.Earthwork.Client;

/// <summary>
/// 土方运输日志访问客户端类
/// </summary>
[Description("土方运输日志访问客户端类")]
public interface IHaulingLogClient : ISetClient<SetHaulingLogRequest>, ITransient
{
    [DisplayName("获取土方运输日志分页列表")]
    Task<IPagedList<HaulingLogItemResponse>> PageAsync(PageHaulingLogRequest request, CancellationToken cancellationToken = default);

    [DisplayName("获取土方运输日志列表")]
    Task<IEnumerable<HaulingLogItemResponse>> GetListAsync(ListHaulingLogRequest request, CancellationToken cancellationToken = default);

    [DisplayName("获取单条土方运输日志对象实例")]
    Task<HaulingLogResponse> GetAsync(KeyHaulingLogRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes SetHaulingLogRequest data in a SyncRequest wrapper, which is the same request type the
    /// inherited set contract uses.
    /// </summary>
    Task<bool> SyncAsync(SyncRequest<SetHaulingLogRequest> request, CancellationToken cancellationToken = default);

    [DisplayName("删除土方运输日志")]
    Task<bool> DeleteAsync(KeyHaulingLogRequest request, CancellationToken cancellationToken = default);
}
