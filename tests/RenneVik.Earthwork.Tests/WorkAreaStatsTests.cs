using RenneVik.Earthwork.Entity;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

using WorkAreaCategory = RenneVik.Enums.WorkAreaCategory;
using WorkAreaCategoryEntity = RenneVik.Earthwork.Entity.WorkAreaCategory;

namespace RenneVik.Earthwork.Tests;

[Collection("app")]
public class WorkAreaStatsTests(AppFixture app)
{
    private static readonly DateTime Day = new(2024, 3, 5);

    /// <summary>
    /// A new project's areas Dig (取土), Fill (填土, 弃土) and Off (填土, statistics disabled), hauls
    /// from Dig on Day, the day after and a month later (truck ids no truck row has), and those three
    /// days refreshed.
    /// </summary>
    private async Task<(long Project, long Dig, long Fill, long Off)> SeedAsync()
    {
        var project = app.NewProject();
        WorkArea Area(string name, bool off = false) => new() { Name = name, AreaName = "North", ProjectId = project, IsDisabledStatistics = off };
        var (dig, fill, off) = (Area("Dig"), Area("Fill"), Area("Off", true));
        await app.InDbAsync(async db =>
        {
            db.AddRange(dig, fill, off);
            await db.SaveChangesAsync();
            WorkAreaCategoryEntity Kind(WorkArea area, WorkAreaCategory kind) => new() { WAId = area.Id, Category = (int)kind };
            db.AddRange(Kind(dig, WorkAreaCategory.取土), Kind(fill, WorkAreaCategory.填土), Kind(fill, WorkAreaCategory.弃土), Kind(off, WorkAreaCategory.填土));
            HaulingLog Haul(long truck, WorkArea down, WorkAreaCategory kind, DateTime at, bool valid = true) => new()
            {
                TruckId = project * 100 + truck, UpAreaId = dig.Id, DownAreaId = down.Id, Category = (int)kind, UpInTime = at, DownOutTime = at.AddMinutes(20),
                Distance = truck, Totaloil = 2m * truck, Volume = 10m, IsValid = valid, ProjectId = project,
            };
            db.AddRange(
                Haul(1, fill, WorkAreaCategory.填土, Day.AddHours(8)), Haul(1, fill, WorkAreaCategory.填土, Day.AddHours(9)),
                Haul(2, fill, WorkAreaCategory.弃土, Day.AddHours(10)), Haul(3, off, WorkAreaCategory.填土, Day.AddHours(11)),
                Haul(2, fill, WorkAreaCategory.填土, Day.AddHours(12), valid: false),
                Haul(1, fill, WorkAreaCategory.填土, Day.AddDays(1).AddHours(8)), Haul(1, fill, WorkAreaCategory.弃土, Day.AddMonths(1).AddHours(8)));
            await db.SaveChangesAsync();
        });
        foreach (var date in new[] { Day, Day.AddDays(1), Day.AddMonths(1) })
        {
            Assert.True(await app.PostAsync<bool>($"WorkAreaStats/Refresh?date={date:yyyy-MM-dd}"));
        }
        return (project, dig.Id, fill.Id, off.Id);
    }

    private async Task<List<string>> DayRowsAsync(params long[] areas)
        => (await app.PostAsync<List<WorkAreaStatsItemResponse>>("WorkAreaStats/GetList", new ListWorkAreaStatsRequest()))
            .Where(s => areas.Contains(s.WAId) && s.StatDate == Day)
            .Select(s => $"{Array.IndexOf(areas, s.WAId)}/{(WorkAreaCategory)s.Category}: {s.SiftNum} {s.TrainNumber} {s.TotalMileage:0.##} {s.Totaloil:0.##} {s.TotalVolume:0.##}")
            .Order(StringComparer.Ordinal).ToList();

    [Fact]
    public async Task RefreshBuildsRowsPerAreaAndKindAndRepeatsTheSame()
    {
        var (_, dig, fill, off) = await SeedAsync();
        var rows = await DayRowsAsync(dig, fill, off);
        Assert.Equal(["0/取土: 3 4 7 14 40", "1/填土: 1 2 2 4 20", "1/弃土: 1 1 2 4 10"], rows);
        Assert.True(await app.PostAsync<bool>($"WorkAreaStats/Refresh?date={Day.AddHours(15):s}"));
        Assert.Equal(rows, await DayRowsAsync(dig, fill, off));
    }

    [Fact]
    public async Task StatGroupsByDayOrMonthWithinTheDates()
    {
        var (_, _, fill, _) = await SeedAsync();
        var days = await app.PostAsync<WorkAreaSumStatResponse>("WorkAreaStats/GetWorkAreaStat", new DateFilterRequest { WorkAreaId = fill, MinDate = Day, MaxDate = Day.AddDays(1) });
        Assert.Equal((3, 5m, 10m), (days.SiftNum, days.TotalMileage, days.Totaloil));
        Assert.Equal([(WorkAreaCategory.填土, 30m), (WorkAreaCategory.弃土, 10m)], days.CategoryVolume.Select(c => (c.Value, c.Text)));
        Assert.Equal([(Day, 8m), (Day.AddDays(1), 2m)], days.OilItems.Select(i => (i.Value, i.Text)));
        Assert.Equal([(Day, 30m), (Day.AddDays(1), 10m)], days.VolumeItems.Select(i => (i.Value, i.Text)));

        var months = await app.PostAsync<WorkAreaSumStatResponse>("WorkAreaStats/GetWorkAreaStat", new DateFilterRequest { WorkAreaId = fill, Type = 1 });
        Assert.Equal([(new DateTime(2024, 3, 1), 10m), (new DateTime(2024, 4, 1), 2m)], months.OilItems.Select(i => (i.Value, i.Text)));
        Assert.Equal([(new DateTime(2024, 3, 1), 40m), (new DateTime(2024, 4, 1), 10m)], months.VolumeItems.Select(i => (i.Value, i.Text)));
    }
}
