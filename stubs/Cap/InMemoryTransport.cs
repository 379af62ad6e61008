// Stand-in for a CAP message broker: an in-memory queue in this process (no broker server here).
// Every consumer group gets each message of the topics it subscribed; clients of one group share
// that group's queue.
using System.Collections.Concurrent;
using System.Threading.Channels;

using DotNetCore.CAP;
using DotNetCore.CAP.Messages;
using DotNetCore.CAP.Transport;

using Microsoft.Extensions.DependencyInjection;

namespace RenneVik.Earthwork.Stubs.Cap;

public sealed class InMemoryBroker
{
    private readonly ConcurrentDictionary<string, Channel<TransportMessage>> _queues = new();
    private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, byte>> _topics = new();
    private readonly List<TransportMessage> _unheard = [];

    public Channel<TransportMessage> Queue(string group) => _queues.GetOrAdd(group, _ => Channel.CreateUnbounded<TransportMessage>());

    public void Subscribe(string group, IEnumerable<string> topics)
    {
        lock (_unheard)
        {
            var set = _topics.GetOrAdd(group, _ => new ConcurrentDictionary<string, byte>());
            foreach (var topic in topics)
            {
                set[topic] = 0;
            }
            foreach (var message in _unheard.Where(m => set.ContainsKey(m.GetName())).ToList())
            {
                _unheard.Remove(message);
                Deliver(group, message);
            }
        }
    }

    /// <summary>
    /// A message whose topic no group has subscribed yet (the consumers start a moment after the
    /// program can publish) waits for the first group that subscribes it.
    /// </summary>
    public void Publish(TransportMessage message)
    {
        lock (_unheard)
        {
            var groups = _topics.Where(g => g.Value.ContainsKey(message.GetName())).Select(g => g.Key).ToList();
            groups.ForEach(group => Deliver(group, message));
            if (groups.Count == 0)
            {
                _unheard.Add(message);
            }
        }
    }

    private void Deliver(string group, TransportMessage message)
        => Queue(group).Writer.TryWrite(new TransportMessage(new Dictionary<string, string>(message.Headers) { [Headers.Group] = group }, message.Body));
}

public sealed class InMemoryTransport(InMemoryBroker broker) : ITransport
{
    public BrokerAddress BrokerAddress => new("InMemory", "localhost");

    public Task<OperateResult> SendAsync(TransportMessage message)
    {
        broker.Publish(message);
        return Task.FromResult(OperateResult.Success);
    }
}

public sealed class InMemoryConsumerClientFactory(InMemoryBroker broker) : IConsumerClientFactory
{
    public Task<IConsumerClient> CreateAsync(string groupName, byte groupConcurrent)
        => Task.FromResult<IConsumerClient>(new InMemoryConsumerClient(broker, groupName));
}

/// <summary>
/// CommitAsync and RejectAsync do nothing here, so a message whose handler fails is not queued
/// again. CAP's RabbitMQ client, by contrast, rejects with requeue. The timeout argument of
/// ListeningAsync is also ignored; the loop simply waits on the channel.
/// </summary>
public sealed class InMemoryConsumerClient(InMemoryBroker broker, string group) : IConsumerClient
{
    public BrokerAddress BrokerAddress => new("InMemory", "localhost");

    public Func<TransportMessage, object, Task> OnMessageCallback { get; set; }

    public Action<LogMessageEventArgs> OnLogCallback { get; set; }

    public Task<ICollection<string>> FetchTopicsAsync(IEnumerable<string> topicNames) => Task.FromResult<ICollection<string>>(topicNames.ToList());

    public Task SubscribeAsync(IEnumerable<string> topics)
    {
        broker.Subscribe(group, topics);
        return Task.CompletedTask;
    }

    public async Task ListeningAsync(TimeSpan timeout, CancellationToken cancellationToken)
    {
        var reader = broker.Queue(group).Reader;
        while (!cancellationToken.IsCancellationRequested)
        {
            var message = await reader.ReadAsync(cancellationToken);
            await OnMessageCallback(message, null);
        }
    }

    public Task CommitAsync(object sender) => Task.CompletedTask;

    public Task RejectAsync(object sender) => Task.CompletedTask;

    public ValueTask DisposeAsync() => ValueTask.CompletedTask;
}

/// <summary>
/// Registers the in-memory broker as CAP's transport.
/// </summary>
public sealed class InMemoryQueueOptionsExtension : ICapOptionsExtension
{
    public void AddServices(IServiceCollection services)
    {
        services.AddSingleton(new CapMessageQueueMakerService("InMemory"));
        services.AddSingleton<InMemoryBroker>();
        services.AddSingleton<ITransport, InMemoryTransport>();
        services.AddSingleton<IConsumerClientFactory, InMemoryConsumerClientFactory>();
    }
}
