/*
 * Receives CAP messages on four earthwork.workareastats topics. Each one runs the same-named
 * method of IWorkAreaStatsService through RunAsync of the SubscriberService base, with the message
 * body passed on as it came. All four handlers join the same consumer group, Constant.GroupName.
 */
using RenneVik.Earthwork.Request;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// Hands the statistics messages on to IWorkAreaStatsService.
/// </summary>
public class WorkAreaStatsSubscriberService(IServiceScopeFactory scopeFactory) : SubscriberService(scopeFactory), IWorkAreaStatsSubscriberService
{
    /// <summary>
    /// The message carries only a date; the service rebuilds that whole day.
    /// </summary>
    [CapSubscribe("earthwork.workareastats.refresh", Group = Constant.GroupName)]
    public Task RefreshAsync(DateTime date, CancellationToken cancellationToken = default)
        => RunAsync<IWorkAreaStatsService>(s => s.RefreshAsync(date, cancellationToken));

    [CapSubscribe("earthwork.workareastats.set", Group = Constant.GroupName)]
    public Task SetAsync(SetWorkAreaStatsRequest request, CancellationToken cancellationToken = default)
        => RunAsync<IWorkAreaStatsService>(s => s.SetAsync(request, cancellationToken));

    /// <summary>
    /// The sync body is a SyncRequest wrapping SetWorkAreaStatsRequest items and goes to SyncAsync
    /// unchanged.
    /// </summary>
    [CapSubscribe("earthwork.workareastats.sync", Group = Constant.GroupName)]
    public Task SyncAsync(SyncRequest<SetWorkAreaStatsRequest> request, CancellationToken cancellationToken = default)
        => RunAsync<IWorkAreaStatsService>(s => s.SyncAsync(request, cancellationToken));

    /// <summary>
    /// The key request is passed as is to the base DeleteAsync.
    /// </summary>
    [CapSubscribe("earthwork.workareastats.delete", Group = Constant.GroupName)]
    public Task DeleteAsync(KeyWorkAreaStatsRequest request, CancellationToken cancellationToken = default)
        => RunAsync<IWorkAreaStatsService>(s => s.DeleteAsync(request, cancellationToken));
}
