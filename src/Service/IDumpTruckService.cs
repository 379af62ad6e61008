/*
 * Serves dump trucks on the server side: the client's queries, set, sync and delete, plus
 * operations for last positions, mileage detail and forwarded GPS messages.
 */
using RenneVik.Earthwork.Gps51.Request;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Service;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// 土方车服务接口
/// </summary>
[Description("土方车服务接口")]
public interface IDumpTruckService : IService, ITransient
{
    /// <summary>
    /// Takes no filter, so the implementation decides which items qualify; each item pairs a long
    /// value with a text.
    /// </summary>
    Task<IEnumerable<ValueText<long>>> GetEffectiveItems(CancellationToken cancellationToken = default);

    Task GetLastPositionAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Its item type is what AnalyzeMileageDetailAsync takes, so each queried record can be passed
    /// on for analysis.
    /// </summary>
    Task<IEnumerable<AnalyzeMileageDetailResponse>> QueryMileageDetailAsync(CancellationToken cancellationToken = default);


    Task AnalyzeMileageDetailAsync(AnalyzeMileageDetailResponse request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Accepts a ForwardMessageRequest and reports the outcome as a bool.
    /// </summary>
    Task<bool> Receive51GpsForwardAsync(ForwardMessageRequest request, CancellationToken cancellationToken = default);

    [DisplayName("获取土方车分页列表")]
    Task<IPagedList<DumpTruckItemResponse>> PageAsync(PageDumpTruckRequest request, CancellationToken cancellationToken = default);

    [DisplayName("获取土方车列表")]
    Task<IEnumerable<DumpTruckItemResponse>> GetListAsync(ListDumpTruckRequest request, CancellationToken cancellationToken = default);

    [DisplayName("获取单条土方车对象实例")]
    Task<DumpTruckResponse> GetAsync(KeyDumpTruckRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// The client inherits this write from ISetClient, while the service declares it directly.
    /// </summary>
    [DisplayName("设置土方车")]
    Task<bool> SetAsync(SetDumpTruckRequest request, CancellationToken cancellationToken = default);

    [DisplayName("同步土方车")]
    Task<bool> SyncAsync(SyncRequest<SetDumpTruckRequest> request, CancellationToken cancellationToken = default);

    [DisplayName("删除土方车")]
    Task<bool> DeleteAsync(KeyDumpTruckRequest request, CancellationToken cancellationToken = default);
}
