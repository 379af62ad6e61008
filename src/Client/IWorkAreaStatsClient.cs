/*
 * Reads and writes per-work-area statistics from remote callers; each set request carries a WAId,
 * a StatDate, an int Category and totals for shifts, trips, mileage, oil and volume.
 */
using RenneVik.Client;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

namespace RenneVik.Earthwork.Client;

/// <summary>
/// 区域统计访问客户端类
/// </summary>
[Description("区域统计访问客户端类")]
public interface IWorkAreaStatsClient : ISetClient<SetWorkAreaStatsRequest>, ITransient
{
    /// <summary>
    /// Takes only a DateFilterRequest and may return null, so callers must check the result.
    /// </summary>
    [DisplayName("获取指定作业区域的统计信息")]
    Task<WorkAreaSumStatResponse?> GetWorkAreaStatAsync(DateFilterRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes a single date rather than a range.
    /// </summary>
    Task<bool> RefreshAsync(DateTime date, CancellationToken cancellationToken = default);

    /// <summary>
    /// PageWorkAreaStatsRequest extends DateFilterRequest with an AreaId and a list of
    /// WorkAreaCategory values.
    /// </summary>
    [DisplayName("获取区域统计分页列表")]
    Task<IPagedList<WorkAreaStatsItemResponse>> PageAsync(PageWorkAreaStatsRequest request, CancellationToken cancellationToken = default);

    [DisplayName("获取区域统计列表")]
    Task<IEnumerable<WorkAreaStatsItemResponse>> GetListAsync(ListWorkAreaStatsRequest request, CancellationToken cancellationToken = default);

    [DisplayName("获取单条区域统计对象实例")]
    Task<WorkAreaStatsResponse> GetAsync(KeyWorkAreaStatsRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetWorkAreaStatsRequest> request, CancellationToken cancellationToken = default);

    [DisplayName("删除区域统计")]
    Task<bool> DeleteAsync(KeyWorkAreaStatsRequest request, CancellationToken cancellationToken = default);
}
