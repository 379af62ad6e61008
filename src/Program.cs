/*
 * Starts the back end: PostgreSQL with NetTopologySuite, Mapster, MVC controllers, the remote
 * clients, a GPS51 HTTP client and CAP on the same database, then the Scheduler. The image base
 * URL configures both the MVC and the CAP JSON options, so API answers and messages serialize
 * alike.
 */
using Mapster;

using Microsoft.EntityFrameworkCore;

using RenneVik.Client;
using RenneVik.Earthwork;
using RenneVik.Earthwork.Gps51;
using RenneVik.Earthwork.Stubs.Cap;

// This must be set before any Npgsql use. The legacy timestamp behaviour lets local DateTime
// values, such as the DateTime.Now stamps, be written.
AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
var builder = WebApplication.CreateBuilder(args);
var connection = builder.Configuration.GetConnectionString("Default");
var imageBaseUrl = builder.Configuration["ImageBaseUrl"];

// Members of the same type are copied by reference, so geometry objects pass through mappings as
// the same instances.
TypeAdapterConfig.GlobalSettings.Default.ShallowCopyForSameType(true);
builder.Services.AddDbContext<EarthworkDbContext>(o => o.UseNpgsql(connection, x => x.UseNetTopologySuite(handleOrdinates: Ordinates.XYZM)));
builder.Services.AddHttpContextAccessor();
builder.Services.AddScoped<CurrentUser>();
builder.Services.AddMemoryCache();
builder.Services.AddDistributedMemoryCache();
builder.Services.AddServices(typeof(Program).Assembly);
builder.Services.AddEarthworkClients(builder.Configuration);
// A typed client makes each resolved Gps51Client a new instance, so its login token lasts only as
// long as that instance.
builder.Services.AddHttpClient<Gps51Client>();
builder.Services.AddControllers(o =>
    {
        o.Filters.Add<BadInputFilter>();
        o.Conventions.Add(new ServiceRouteConvention());
    })
    .ConfigureApplicationPartManager(m => m.FeatureProviders.Add(new ServiceControllerFeatureProvider()))
    .AddJsonOptions(o => ServiceHosting.Configure(o.JsonSerializerOptions, imageBaseUrl));
builder.Services.AddCap(x =>
{
    x.UsePostgreSql(connection);
    x.RegisterExtension(new InMemoryQueueOptionsExtension());
    ServiceHosting.Configure(x.JsonSerializerOptions, imageBaseUrl);
});
builder.Services.AddHostedService<Scheduler>();

var app = builder.Build();
// The schema comes before CAP starts: EnsureCreated does nothing once any table, CAP's included, exists.
// CAP's own tables follow at once, so that messages can be published as soon as the program runs.
using (var scope = app.Services.CreateScope())
{
    scope.ServiceProvider.GetRequiredService<EarthworkDbContext>().Database.EnsureCreated();
    await scope.ServiceProvider.GetRequiredService<DotNetCore.CAP.Persistence.IStorageInitializer>().InitializeAsync(default);
}
app.MapControllers();
app.Run();

public partial class Program
{
}
