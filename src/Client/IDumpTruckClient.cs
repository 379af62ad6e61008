/*
 * Sets out the remote contract for dump truck records: paged and unpaged queries, single lookup,
 * sync and delete. Single writes come from the inherited ISetClient<SetDumpTruckRequest>.
 */
using RenneVik.Client;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

namespace RenneVik.Earthwork.Client;

/// <summary>
/// 土方车访问客户端类
/// </summary>
[Description("土方车访问客户端类")]
public interface IDumpTruckClient : ISetClient<SetDumpTruckRequest>, ITransient
{
    /// <summary>
    /// Returns one page plus paging data, while GetListAsync returns its matches unpaged.
    /// </summary>
    [DisplayName("获取土方车分页列表")]
    Task<IPagedList<DumpTruckItemResponse>> PageAsync(PageDumpTruckRequest request, CancellationToken cancellationToken = default);

    [DisplayName("获取土方车列表")]
    Task<IEnumerable<DumpTruckItemResponse>> GetListAsync(ListDumpTruckRequest request, CancellationToken cancellationToken = default);

    [DisplayName("获取单条土方车对象实例")]
    Task<DumpTruckResponse> GetAsync(KeyDumpTruckRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Carries SetDumpTruckRequest data inside a SyncRequest wrapper and reports the outcome as a
    /// bool.
    /// </summary>
    Task<bool> SyncAsync(SyncRequest<SetDumpTruckRequest> request, CancellationToken cancellationToken = default);

    [DisplayName("删除土方车")]
    Task<bool> DeleteAsync(KeyDumpTruckRequest request, CancellationToken cancellationToken = default);
}
