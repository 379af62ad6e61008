using RenneVik.Earthwork.Request;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// Hands truck positions from the bus on to the truck log.
/// </summary>
public class TruckLogSubscriberService(IServiceScopeFactory scopeFactory) : SubscriberService(scopeFactory), ITruckLogSubscriberService
{
    [CapSubscribe("earthwork.trucklog.write", Group = Constant.GroupName)]
    public Task WriteAsync(SetTruckPositionRequest request, CancellationToken cancellationToken = default)
        => RunAsync<ITruckLogService>(service => service.WriteAsync(request, cancellationToken));
}
