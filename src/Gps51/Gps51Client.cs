using RenneVik.Earthwork.Gps51.Request;
using RenneVik.Earthwork.Gps51.Response;

namespace RenneVik.Earthwork.Gps51;

/// <summary>
/// Client of the GPS51 platform's open API (settings section Gps51: BaseUrl, Username, Password):
/// logs in for a token once per instance, then asks for positions, tracks and mileage.
/// </summary>
public class Gps51Client(HttpClient http, IConfiguration configuration)
{
    private readonly IConfigurationSection _settings = configuration.GetSection("Gps51");
    private string _token;

    /// <summary>
    /// The latest record of each device.
    /// </summary>
    public Task<List<ForwardMessageRequest>> LastPositionAsync(IEnumerable<string> deviceIds, CancellationToken cancellationToken = default)
        => QueryAsync<ForwardMessageRequest>("lastposition", new { deviceids = deviceIds }, cancellationToken);

    /// <summary>
    /// The device's records from begin to end, in time order.
    /// </summary>
    public Task<List<ForwardMessageRequest>> QueryTracksAsync(string deviceId, DateTime begin, DateTime end, CancellationToken cancellationToken = default)
        => QueryAsync<ForwardMessageRequest>("querytracks", new { deviceid = deviceId, begintime = ToUnixMs(begin), endtime = ToUnixMs(end) }, cancellationToken);

    /// <summary>
    /// The device's distance and ignition time per day from start to end.
    /// </summary>
    public Task<List<MileageDetailRecord>> ReportMileageDetailAsync(string deviceId, DateTime start, DateTime end, CancellationToken cancellationToken = default)
        => QueryAsync<MileageDetailRecord>("reportmileagedetail", new { deviceid = deviceId, starttime = ToUnixMs(start), endtime = ToUnixMs(end) }, cancellationToken);

    private async Task<List<T>> QueryAsync<T>(string action, object body, CancellationToken cancellationToken)
    {
        _token ??= (await PostAsync<T>("login", "", new { username = _settings["Username"], password = _settings["Password"] }, cancellationToken)).Token;
        return (await PostAsync<T>(action, $"&token={Uri.EscapeDataString(_token)}", body, cancellationToken)).Records ?? [];
    }

    private async Task<Answer<T>> PostAsync<T>(string action, string token, object body, CancellationToken cancellationToken)
    {
        var response = await http.PostAsJsonAsync($"{_settings["BaseUrl"]?.TrimEnd('/')}/openapi?action={action}{token}", body, cancellationToken);
        response.EnsureSuccessStatusCode();
        var answer = await response.Content.ReadFromJsonAsync<Answer<T>>(cancellationToken);
        return answer.Status == 0 ? answer : throw new HttpRequestException($"GPS51 {action}: {answer.Status} {answer.Cause}");
    }

    private static long ToUnixMs(DateTime time) => new DateTimeOffset(time).ToUnixTimeMilliseconds();

    private sealed class Answer<T>
    {
        public int Status { get; set; }

        public string Cause { get; set; }

        public string Token { get; set; }

        public List<T> Records { get; set; }
    }
}
