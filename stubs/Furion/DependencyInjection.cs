// Stand-in for the Furion framework's dependency-injection markers (Furion is not served here).
// Only the two marker interfaces that the module uses; Program.cs registers their implementations.
namespace Furion.DependencyInjection;

/// <summary>
/// Marks a service that lives once for the whole program.
/// </summary>
public interface ISingleton
{
}

/// <summary>
/// Marks a service that is made anew each time it is asked for.
/// </summary>
public interface ITransient
{
}
