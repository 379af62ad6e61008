/*
 * Receives the dump-truck CAP messages of this consumer group and runs each one through
 * IDumpTruckService in its own scope, using the base RunAsync. Mileage is split across messages: a
 * mileagedetail message lists the trucks and publishes one analyzemileagedetail message for each,
 * and each of those is then handled on its own. The set message arrives as a
 * ReceiveDumpTruckRequest and is mapped with Mapster to a SetDumpTruckRequest before it is saved.
 */
using Mapster;

using RenneVik.Earthwork.Gps51.Request;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// The dump-truck messages, each handed on to IDumpTruckService.
/// </summary>
public class DumpTruckSubscriberService(IServiceScopeFactory scopeFactory, ICapPublisher publisher) : SubscriberService(scopeFactory), IDumpTruckSubscriberService
{
    /// <summary>
    /// Carries no payload; each message starts one GPS51 poll for all effective trucks.
    /// </summary>
    [CapSubscribe("earthwork.dumptruck.lastposition", Group = Constant.GroupName)]
    public Task LastPosition(CancellationToken cancellationToken = default)
        => RunAsync<IDumpTruckService>(s => s.GetLastPositionAsync(cancellationToken));

    /// <summary>
    /// Publishes one earthwork.dumptruck.analyzemileagedetail per truck.
    /// </summary>
    [CapSubscribe("earthwork.dumptruck.mileagedetail", Group = Constant.GroupName)]
    public async Task MileageDetail(CancellationToken cancellationToken = default)
    {
        // The list is read in one scope, which is disposed before publishing starts; an empty list
        // publishes nothing.
        foreach (var item in await RunAsync<IDumpTruckService, IEnumerable<AnalyzeMileageDetailResponse>>(s => s.QueryMileageDetailAsync(cancellationToken)))
        {
            await publisher.PublishAsync("earthwork.dumptruck.analyzemileagedetail", item, cancellationToken: cancellationToken);
        }
    }

    /// <summary>
    /// The handler loads the truck by Id; an Id that finds no truck is skipped without error.
    /// </summary>
    [CapSubscribe("earthwork.dumptruck.analyzemileagedetail", Group = Constant.GroupName)]
    public Task AnalyzeMileageDetailAsync(AnalyzeMileageDetailResponse request, CancellationToken cancellationToken = default)
        => RunAsync<IDumpTruckService>(s => s.AnalyzeMileageDetailAsync(request, cancellationToken));

    /// <summary>
    /// RunAsync awaits the call without using its bool, so a message for an unknown device
    /// completes without error.
    /// </summary>
    [CapSubscribe("earthwork.dumptruck.receive51gpsforward", Group = Constant.GroupName)]
    public Task Receive51GpsForwardAsync(ForwardMessageRequest request, CancellationToken cancellationToken = default)
        => RunAsync<IDumpTruckService>(s => s.Receive51GpsForwardAsync(request, cancellationToken));

    /// <summary>
    /// Keeps the message's OwnerId, ProjectId and UserId.
    /// </summary>
    [CapSubscribe("earthwork.dumptruck.set", Group = Constant.GroupName)]
    public Task SetAsync(ReceiveDumpTruckRequest request, CancellationToken cancellationToken = default)
        => RunAsync<IDumpTruckService>(s => s.SetAsync(request.Adapt<SetDumpTruckRequest>(), cancellationToken));

    /// <summary>
    /// The sync request is passed on unchanged to the common CRUD.
    /// </summary>
    [CapSubscribe("earthwork.dumptruck.sync", Group = Constant.GroupName)]
    public Task SyncAsync(SyncRequest<SetDumpTruckRequest> request, CancellationToken cancellationToken = default)
        => RunAsync<IDumpTruckService>(s => s.SyncAsync(request, cancellationToken));

    /// <summary>
    /// Ends in the soft delete of DumpTruckService.
    /// </summary>
    [CapSubscribe("earthwork.dumptruck.delete", Group = Constant.GroupName)]
    public Task DeleteAsync(KeyDumpTruckRequest request, CancellationToken cancellationToken = default)
        => RunAsync<IDumpTruckService>(s => s.DeleteAsync(request, cancellationToken));
}
