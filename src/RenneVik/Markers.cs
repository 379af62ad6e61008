namespace RenneVik.Response
{
    public interface IResponse
    {
    }
}

namespace RenneVik.Service
{
    /// <summary>
    /// A service that is served as HTTP API.
    /// </summary>
    public interface IService
    {
    }
}

namespace RenneVik.Client
{
    public interface ISetClient<T>
    {
        Task<bool> SetAsync(T request, CancellationToken cancellationToken = default);
    }
}

namespace RenneVik.Attributes
{
    /// <summary>
    /// An image path that is written out as an absolute URL.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ImageAbsoluteUrlAttribute(bool optional = false) : Attribute
    {
        public bool Optional { get; } = optional;
    }
}
