using System.Reflection;
using System.Text.Json;

using RenneVik.Earthwork;
using RenneVik.Earthwork.Client;

namespace RenneVik.Client;

/// <summary>
/// Registers the module's remote clients.
/// </summary>
public static class ClientRegistration
{
    /// <summary>
    /// Name of the HttpClient the clients call through; its base address is "Earthwork:BaseUrl".
    /// </summary>
    public const string HttpClientName = "Earthwork";

    /// <summary>
    /// Adds every IXxxClient of RenneVik.Earthwork.Client, each served by an HttpClientProxy that
    /// calls the back end at "Earthwork:BaseUrl".
    /// </summary>
    public static IServiceCollection AddEarthworkClients(this IServiceCollection services, IConfiguration configuration)
    {
        var json = new JsonSerializerOptions(JsonSerializerDefaults.Web);
        ServiceHosting.Configure(json, configuration["ImageBaseUrl"]);
        services.AddHttpClient(HttpClientName, c => c.BaseAddress = new Uri(configuration["Earthwork:BaseUrl"]));
        foreach (var contract in typeof(IDumpTruckClient).Assembly.GetTypes().Where(t => t.IsInterface && t.Namespace == typeof(IDumpTruckClient).Namespace))
        {
            services.AddTransient(contract, sp => HttpClientProxy.Create(contract, sp.GetRequiredService<IHttpClientFactory>().CreateClient(HttpClientName), json));
        }
        return services;
    }
}

/// <summary>
/// Serves an IXxxClient over HTTP: POST api/earthwork/{Xxx}/{method name without Async}, the
/// complex argument as JSON body, simple ones as query values, the answer read into the declared
/// result (IPagedList&lt;T&gt; into PagedList&lt;T&gt;; an empty body gives default).
/// </summary>
public class HttpClientProxy : DispatchProxy
{
    private static readonly MethodInfo Read = typeof(HttpClientProxy).GetMethod(nameof(ReadAsync), BindingFlags.NonPublic | BindingFlags.Instance);

    private HttpClient _http;
    private JsonSerializerOptions _json;
    private string _route;

    internal static object Create(Type contract, HttpClient http, JsonSerializerOptions json)
    {
        var proxy = (HttpClientProxy)Create(contract, typeof(HttpClientProxy));
        proxy._http = http;
        proxy._json = json;
        proxy._route = $"api/{Constant.Module}/{contract.Name[1..^"Client".Length]}";
        return proxy;
    }

    protected override object Invoke(MethodInfo targetMethod, object[] args)
    {
        var body = SendAsync(targetMethod, args);
        return targetMethod.ReturnType.IsGenericType
            ? Read.MakeGenericMethod(targetMethod.ReturnType.GetGenericArguments()).Invoke(this, [body])
            : body;
    }

    private async Task<string> SendAsync(MethodInfo method, object[] args)
    {
        var query = new List<string>();
        HttpContent content = null;
        var cancellationToken = CancellationToken.None;
        foreach (var (parameter, value) in method.GetParameters().Zip(args))
        {
            var converter = TypeDescriptor.GetConverter(parameter.ParameterType);
            if (value is CancellationToken token)
            {
                cancellationToken = token;
            }
            else if (converter.CanConvertFrom(typeof(string)))
            {
                query.Add($"{parameter.Name}={Uri.EscapeDataString(converter.ConvertToInvariantString(value) ?? "")}");
            }
            else
            {
                content = JsonContent.Create(value, parameter.ParameterType, options: _json);
            }
        }
        var action = method.Name.EndsWith("Async") ? method.Name[..^"Async".Length] : method.Name;
        var uri = query.Count == 0 ? $"{_route}/{action}" : $"{_route}/{action}?{string.Join('&', query)}";
        using var response = await _http.PostAsync(uri, content, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync(cancellationToken);
    }

    private async Task<T> ReadAsync<T>(Task<string> body)
    {
        var json = await body;
        var type = typeof(T).IsGenericType && typeof(T).GetGenericTypeDefinition() == typeof(IPagedList<>)
            ? typeof(PagedList<>).MakeGenericType(typeof(T).GetGenericArguments())
            : typeof(T);
        return json.Length == 0 ? default : (T)JsonSerializer.Deserialize(json, type, _json);
    }
}
