/*
 * Service contract with a single operation that writes a truck position request.
 */
using DotNetCore.CAP;

using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Service;

namespace RenneVik.Earthwork.Service;

public interface ITruckLogService : IService
{
    /// <summary>
    /// Reports its outcome as a bool.
    /// </summary>
    Task<bool> WriteAsync(SetTruckPositionRequest request, CancellationToken cancellationToken = default);
}
