// Stand-in for the GPS51 platform's open API (a server that is not here): it keeps in memory what
// devices report to it (POST /device/report) and answers login, lastposition, querytracks and
// reportmileagedetail from those reports. Settings in appsettings.json beside it (Urls, Account).
using System.Collections.Concurrent;

var app = WebApplication.CreateBuilder(args).Build();
var account = app.Configuration.GetSection("Account");
var token = Guid.NewGuid().ToString("N");
var reports = new ConcurrentDictionary<string, List<Report>>();

List<Report> Of(string device, long from = long.MinValue, long to = long.MaxValue)
{
    var list = reports.GetOrAdd(device ?? "", _ => []);
    lock (list)
    {
        return list.Where(r => r.Updatetime >= from && r.Updatetime < to).OrderBy(r => r.Updatetime).ToList();
    }
}

app.MapGet("/", () => "GPS51 stand-in");

app.MapPost("/device/report", (Report report) =>
{
    var list = reports.GetOrAdd(report.Deviceid ?? "", _ => []);
    lock (list)
    {
        list.Add(report);
    }
    return Results.Ok();
});

app.MapPost("/openapi", (HttpRequest request, Ask ask) =>
{
    var action = request.Query["action"].ToString();
    if (action == "login")
    {
        return ask.Username == account["Username"] && ask.Password == account["Password"]
            ? Results.Ok(new { status = 0, token })
            : Results.Ok(new { status = 1, cause = "wrong username or password" });
    }
    if (request.Query["token"] != token)
    {
        return Results.Ok(new { status = 9903, cause = "token invalid" });
    }
    return action switch
    {
        "lastposition" => Results.Ok(new { status = 0, records = (ask.Deviceids ?? []).Select(d => Of(d).LastOrDefault()).Where(r => r != null) }),
        "querytracks" => Results.Ok(new { status = 0, records = Of(ask.Deviceid, ask.Begintime, ask.Endtime + 1) }),
        "reportmileagedetail" => Results.Ok(new { status = 0, records = Days(ask.Starttime, ask.Endtime).Select(d => Mileage(d.Day, Of(ask.Deviceid, d.From, d.To))) }),
        _ => Results.Ok(new { status = 1, cause = $"unknown action {action}" }),
    };
});

app.Run();

// The local days that the window [start, end) touches, each cut to the window.
static IEnumerable<(DateTime Day, long From, long To)> Days(long start, long end)
{
    for (var day = ToLocal(start).Date; Ms(day) < end; day = day.AddDays(1))
    {
        yield return (day, Math.Max(start, Ms(day)), Math.Min(end, Ms(day.AddDays(1))));
    }
}

// A day's great-circle distance in metres and its milliseconds with the ignition on, from its
// reports in time order.
static object Mileage(DateTime day, List<Report> records)
{
    double distance = 0;
    long acc = 0;
    foreach (var (a, b) in records.Zip(records.Skip(1)))
    {
        distance += Haversine(a.Callat, a.Callon, b.Callat, b.Callon);
        acc += a.Acc ? b.Updatetime - a.Updatetime : 0;
    }
    return new { statisticsday = day.ToString("yyyy-MM-dd"), totaldistance = Math.Round(distance, 2), totalacc = acc };
}

static double Haversine(double lat1, double lon1, double lat2, double lon2)
{
    static double Rad(double degrees) => degrees * Math.PI / 180;
    var h = Math.Pow(Math.Sin(Rad(lat2 - lat1) / 2), 2) + Math.Cos(Rad(lat1)) * Math.Cos(Rad(lat2)) * Math.Pow(Math.Sin(Rad(lon2 - lon1) / 2), 2);
    return 2 * 6371000 * Math.Asin(Math.Sqrt(h));
}

static DateTime ToLocal(long ms) => DateTimeOffset.FromUnixTimeMilliseconds(ms).LocalDateTime;

static long Ms(DateTime local) => new DateTimeOffset(local).ToUnixTimeMilliseconds();

// One device report: a position record of the platform plus acc, the ignition.
record Report(string Deviceid, double Callat, double Callon, double Speed, long Updatetime, double Totaloil, int Ad0, int Ad1, bool Acc);

// The body of an open API call; each action reads its own fields.
record Ask(string Username, string Password, string[] Deviceids, string Deviceid, long Begintime, long Endtime, long Starttime);
