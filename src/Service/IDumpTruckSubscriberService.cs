/*
 * Lists message handlers for dump trucks under the CAP ICapSubscribe marker and the ISingleton
 * marker. Most names mirror IDumpTruckService, but every method returns a plain Task, so the
 * handlers report no result.
 */
using RenneVik.Earthwork.Gps51.Request;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

namespace RenneVik.Earthwork.Service;

[Description("土方车订阅服务接口")]
public interface IDumpTruckSubscriberService : ICapSubscribe, ISingleton
{
    [Description("获取车辆得最后位置")]
    Task LastPosition(CancellationToken cancellationToken = default);

    [Description("获取设备的里程信息")]
    Task MileageDetail(CancellationToken cancellationToken = default);

    [Description("解析设备的里程信息")]
    Task AnalyzeMileageDetailAsync(AnalyzeMileageDetailResponse request, CancellationToken cancellationToken = default);

    Task Receive51GpsForwardAsync(ForwardMessageRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes ReceiveDumpTruckRequest, not the SetDumpTruckRequest that the service and client use.
    /// </summary>
    Task SetAsync(ReceiveDumpTruckRequest request, CancellationToken cancellationToken = default);

    Task SyncAsync(SyncRequest<SetDumpTruckRequest> request, CancellationToken cancellationToken = default);

    Task DeleteAsync(KeyDumpTruckRequest request, CancellationToken cancellationToken = default);
}
