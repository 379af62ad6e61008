namespace RenneVik.Earthwork;

/// <summary>
/// Publishes the ticks that drive the jobs: each topic once CAP runs and then on its interval
/// (setting Scheduler:{topic}, a TimeSpan); a topic without an interval is not published. A tick
/// that cannot be published is logged and the next one comes on time.
/// </summary>
public class Scheduler(ICapPublisher publisher, IBootstrapper bootstrapper, IConfiguration configuration, ILogger<Scheduler> logger) : BackgroundService
{
    public static readonly string[] Topics =
        ["earthwork.dumptruck.lastposition", "earthwork.vehicletracklog.fetch", "earthwork.dumptruck.mileagedetail", "earthwork.workareastats.refresh"];

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // CAP's bootstrapper is a BackgroundService whose work ends once CAP sends and receives.
        await (((BackgroundService)bootstrapper).ExecuteTask ?? Task.CompletedTask);
        await Task.WhenAll(Topics.Select(topic => TickAsync(topic, configuration.GetValue<TimeSpan?>($"Scheduler:{topic}"), stoppingToken)));
    }

    private async Task TickAsync(string topic, TimeSpan? interval, CancellationToken stoppingToken)
    {
        if (interval == null)
        {
            return;
        }
        using var timer = new PeriodicTimer(interval.Value);
        do
        {
            try
            {
                await publisher.PublishAsync(topic, topic == "earthwork.workareastats.refresh" ? DateTime.Today : (object)null, cancellationToken: stoppingToken);
            }
            catch (Exception e) when (!stoppingToken.IsCancellationRequested)
            {
                logger.LogError(e, "Publishing {Topic} failed", topic);
            }
        }
        while (await timer.WaitForNextTickAsync(stoppingToken));
    }
}
