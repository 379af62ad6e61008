/*
 * Receives the workareacategory CAP messages and runs each one through IWorkAreaCategoryService in
 * its own scope.
 */
using RenneVik.Earthwork.Request;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// Hands work-area kind messages on to the work-area kind service.
/// </summary>
public class WorkAreaCategorySubscriberService(IServiceScopeFactory scopeFactory) : SubscriberService(scopeFactory), IWorkAreaCategorySubscriberService
{
    /// <summary>
    /// Goes to the common single-row save, not to the SetAsync that replaces an area's whole set of
    /// kinds.
    /// </summary>
    [CapSubscribe("earthwork.workareacategory.set", Group = Constant.GroupName)]
    public Task SetAsync(SetWorkAreaCategoryRequest request, CancellationToken cancellationToken = default)
        => RunAsync<IWorkAreaCategoryService>(service => service.SetAsync(request, cancellationToken));

    /// <summary>
    /// Passes the sync request on unchanged to the common CRUD.
    /// </summary>
    [CapSubscribe("earthwork.workareacategory.sync", Group = Constant.GroupName)]
    public Task SyncAsync(SyncRequest<SetWorkAreaCategoryRequest> request, CancellationToken cancellationToken = default)
        => RunAsync<IWorkAreaCategoryService>(service => service.SyncAsync(request, cancellationToken));

    /// <summary>
    /// Deletes one kind row by its key.
    /// </summary>
    [CapSubscribe("earthwork.workareacategory.delete", Group = Constant.GroupName)]
    public Task DeleteAsync(KeyWorkAreaCategoryRequest request, CancellationToken cancellationToken = default)
        => RunAsync<IWorkAreaCategoryService>(service => service.DeleteAsync(request, cancellationToken));
}
