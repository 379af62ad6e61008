/*
 * Receives the haulinglog CAP messages and runs each one through IHaulingLogService in its own
 * scope. The analyze message comes from VehicleTrackLogSubscriberService. It saves the device's
 * new hauls and publishes one analyzeoil message per haul, so the distance and oil of each haul
 * are worked out in a separate handling.
 */
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// 土方运输日志订阅服务: the haulinglog messages, handed on to IHaulingLogService.
/// </summary>
public class HaulingLogSubscriberService(IServiceScopeFactory scopeFactory, ICapPublisher publisher) : SubscriberService(scopeFactory), IHaulingLogSubscriberService
{
    /// <summary>
    /// Analyses the device's hauls and asks for the distance and oil of each new one.
    /// </summary>
    [CapSubscribe("earthwork.haulinglog.analyze", Group = Constant.GroupName)]
    public async Task AnalyzeHaulingAsync(string deviceId, CancellationToken cancellationToken = default)
    {
        // The hauls are already saved when this returns, so the oil step can find them by Id; an
        // empty result publishes nothing.
        var hauls = await RunAsync<IHaulingLogService, IEnumerable<AnalyzeHaulingLogResponse>>(s => s.AnalyzeHaulingAsync(deviceId, cancellationToken));
        foreach (var haul in hauls)
        {
            await publisher.PublishAsync("earthwork.haulinglog.analyzeoil", haul, cancellationToken: cancellationToken);
        }
    }

    /// <summary>
    /// Each message fills in the track, distance and oil of one haul.
    /// </summary>
    [CapSubscribe("earthwork.haulinglog.analyzeoil", Group = Constant.GroupName)]
    public Task AnalyzeOilManHourByTimeAsync(AnalyzeHaulingLogResponse request, CancellationToken cancellationToken = default)
        => RunAsync<IHaulingLogService>(s => s.AnalyzeOilManHourByTimeAsync(request, cancellationToken));

    /// <summary>
    /// Set, sync and delete go straight to the common CRUD of the hauling log service.
    /// </summary>
    [CapSubscribe("earthwork.haulinglog.set", Group = Constant.GroupName)]
    public Task SetAsync(SetHaulingLogRequest request, CancellationToken cancellationToken = default)
        => RunAsync<IHaulingLogService>(s => s.SetAsync(request, cancellationToken));

    [CapSubscribe("earthwork.haulinglog.sync", Group = Constant.GroupName)]
    public Task SyncAsync(SyncRequest<SetHaulingLogRequest> request, CancellationToken cancellationToken = default)
        => RunAsync<IHaulingLogService>(s => s.SyncAsync(request, cancellationToken));

    [CapSubscribe("earthwork.haulinglog.delete", Group = Constant.GroupName)]
    public Task DeleteAsync(KeyHaulingLogRequest request, CancellationToken cancellationToken = default)
        => RunAsync<IHaulingLogService>(s => s.DeleteAsync(request, cancellationToken));
}
