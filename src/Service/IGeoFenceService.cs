/*
 * Provides geofence operations per project: refreshing, reading truck logs for a position request,
 * and checking a work-area request for intersections.
 */
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Service;

namespace RenneVik.Earthwork.Service;

public interface IGeoFenceService : IService, ITransient
{
    Task RefreshAsync(long projectId, CancellationToken cancellationToken = default);
    Task<IEnumerable<TruckLogResponse>> GetTruckLogAsync(SetTruckPositionRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Returns long values, and any SetBaseWorkAreaRequest subclass may be passed in.
    /// </summary>
    Task<IEnumerable<long>> CheckIntersectionAsync(SetBaseWorkAreaRequest request, long projectId,
        CancellationToken cancellationToken = default);
}
