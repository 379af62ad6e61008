namespace RenneVik.Earthwork.Service;

/// <summary>
/// Base of the CAP subscribers: they live once, so each message runs its service in a scope of
/// its own.
/// </summary>
public abstract class SubscriberService(IServiceScopeFactory scopeFactory)
{
    protected async Task<TResult> RunAsync<TService, TResult>(Func<TService, Task<TResult>> action)
    {
        using var scope = scopeFactory.CreateScope();
        return await action(scope.ServiceProvider.GetRequiredService<TService>());
    }

    protected Task RunAsync<TService>(Func<TService, Task> action)
        => RunAsync<TService, bool>(async service =>
        {
            await action(service);
            return true;
        });
}
