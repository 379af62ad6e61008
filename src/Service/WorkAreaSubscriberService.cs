/*
 * Receives CAP messages on three earthwork.workarea topics (set, sync and delete). Each one runs
 * the matching method of IWorkAreaService through the base RunAsync, passing the body on
 * unchanged. All three handlers belong to the group Constant.GroupName.
 */
using RenneVik.Earthwork.Request;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// Hands work-area messages on to the work-area service.
/// </summary>
public class WorkAreaSubscriberService(IServiceScopeFactory scopeFactory) : SubscriberService(scopeFactory), IWorkAreaSubscriberService
{
    [CapSubscribe("earthwork.workarea.set", Group = Constant.GroupName)]
    public Task SetAsync(SetWorkAreaRequest request, CancellationToken cancellationToken = default)
        => RunAsync<IWorkAreaService>(service => service.SetAsync(request, cancellationToken));

    /// <summary>
    /// The sync message wraps SetWorkAreaRequest items in a SyncRequest.
    /// </summary>
    [CapSubscribe("earthwork.workarea.sync", Group = Constant.GroupName)]
    public Task SyncAsync(SyncRequest<SetWorkAreaRequest> request, CancellationToken cancellationToken = default)
        => RunAsync<IWorkAreaService>(service => service.SyncAsync(request, cancellationToken));

    [CapSubscribe("earthwork.workarea.delete", Group = Constant.GroupName)]
    public Task DeleteAsync(KeyWorkAreaRequest request, CancellationToken cancellationToken = default)
        => RunAsync<IWorkAreaService>(service => service.DeleteAsync(request, cancellationToken));
}
