/*
 * Receives the vehicletracklog CAP messages and runs each one through IVehicleTrackLogService in
 * its own scope. It starts the haul chain: a fetch message yields windows, and each window is
 * published as its own analyze message. The analysis of a window then publishes a
 * haulinglog.analyze message for the device id it returns.
 */
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// 车辆行驶轨迹订阅服务: the vehicletracklog messages, handed on to IVehicleTrackLogService.
/// </summary>
public class VehicleTrackLogSubscriberService(IServiceScopeFactory scopeFactory, ICapPublisher publisher) : SubscriberService(scopeFactory), IVehicleTrackLogSubscriberService
{
    /// <summary>
    /// Publishes one earthwork.vehicletracklog.analyze per window.
    /// </summary>
    [CapSubscribe("earthwork.vehicletracklog.fetch", Group = Constant.GroupName)]
    public async Task GetVehicleTrackLogAsync(CancellationToken cancellationToken = default)
    {
        // The windows are read in one scope, which is disposed before publishing; an empty result
        // publishes nothing.
        foreach (var window in await RunAsync<IVehicleTrackLogService, IEnumerable<AnalyzeVehicleTrackLogResponse>>(s => s.GetVehicleTrackLogAsync(cancellationToken)))
        {
            await publisher.PublishAsync("earthwork.vehicletracklog.analyze", window, cancellationToken: cancellationToken);
        }
    }

    /// <summary>
    /// Analyses the window and asks for the hauls of its device.
    /// </summary>
    [CapSubscribe("earthwork.vehicletracklog.analyze", Group = Constant.GroupName)]
    public async Task AnalyzeVehicleTrackLogAsync(AnalyzeVehicleTrackLogResponse request, CancellationToken cancellationToken = default)
    {
        var deviceId = await RunAsync<IVehicleTrackLogService, string>(s => s.AnalyzeVehicleTrackLogAsync(request, cancellationToken));
        // The returned device id is published as it is. For an id that matches no truck,
        // AnalyzeHaulingAsync returns nothing and saves nothing.
        await publisher.PublishAsync("earthwork.haulinglog.analyze", deviceId, cancellationToken: cancellationToken);
    }

    /// <summary>
    /// Set, sync and delete pass the request on unchanged to the common CRUD.
    /// </summary>
    [CapSubscribe("earthwork.vehicletracklog.set", Group = Constant.GroupName)]
    public Task SetAsync(SetVehicleTrackLogRequest request, CancellationToken cancellationToken = default)
        => RunAsync<IVehicleTrackLogService>(s => s.SetAsync(request, cancellationToken));

    [CapSubscribe("earthwork.vehicletracklog.sync", Group = Constant.GroupName)]
    public Task SyncAsync(SyncRequest<SetVehicleTrackLogRequest> request, CancellationToken cancellationToken = default)
        => RunAsync<IVehicleTrackLogService>(s => s.SyncAsync(request, cancellationToken));

    [CapSubscribe("earthwork.vehicletracklog.delete", Group = Constant.GroupName)]
    public Task DeleteAsync(KeyVehicleTrackLogRequest request, CancellationToken cancellationToken = default)
        => RunAsync<IVehicleTrackLogService>(s => s.DeleteAsync(request, cancellationToken));
}
