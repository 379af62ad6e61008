/*
 * Seeds a new project's areas and hauls straight into the database and runs WorkAreaStats/Refresh
 * for the three haul days. Tests then check the daily rows, the sums by day or month, the area
 * page and both Excel exports against numbers worked out from the seed. SchedulerTests runs a host
 * of its own with a one-second last-position schedule and waits for a report to reach the truck
 * without any request.
 */
using Microsoft.AspNetCore.Hosting;

using MiniExcelLibs;

using RenneVik.Core;
using RenneVik.Earthwork.Entity;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

using WorkAreaCategory = RenneVik.Enums.WorkAreaCategory;
using WorkAreaCategoryEntity = RenneVik.Earthwork.Entity.WorkAreaCategory;

namespace RenneVik.Earthwork.Tests;

[Collection("app")]
public class WorkAreaStatsTests(AppFixture app)
{
    /// <summary>
    /// A fixed day makes the month grouping land on March and April.
    /// </summary>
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
            // Truck n gives each of its hauls n km and 2n of oil, so truck 1 hauls count 1 and 2,
            // truck 2 count 2 and 4, and truck 3 count 3 and 6; every haul has a volume of 10.
            HaulingLog Haul(long truck, WorkArea down, WorkAreaCategory kind, DateTime at, bool valid = true) => new()
            {
                TruckId = project * 100 + truck, UpAreaId = dig.Id, DownAreaId = down.Id, Category = (int)kind, UpInTime = at, DownOutTime = at.AddMinutes(20),
                Distance = truck, Totaloil = 2m * truck, Volume = 10m, IsValid = valid, ProjectId = project,
            };
            // The 12:00 haul is invalid and must be left out of every sum below.
            db.AddRange(
                Haul(1, fill, WorkAreaCategory.填土, Day.AddHours(8)), Haul(1, fill, WorkAreaCategory.填土, Day.AddHours(9)),
                Haul(2, fill, WorkAreaCategory.弃土, Day.AddHours(10)), Haul(3, off, WorkAreaCategory.填土, Day.AddHours(11)),
                Haul(2, fill, WorkAreaCategory.填土, Day.AddHours(12), valid: false),
                Haul(1, fill, WorkAreaCategory.填土, Day.AddDays(1).AddHours(8)), Haul(1, fill, WorkAreaCategory.弃土, Day.AddMonths(1).AddHours(8)));
            await db.SaveChangesAsync();
        });
        foreach (var date in new[] { Day, Day.AddDays(1), Day.AddMonths(1) })
        {
            // Each date is refreshed so that its daily rows exist before the tests read them.
            Assert.True(await app.PostAsync<bool>($"WorkAreaStats/Refresh?date={date:yyyy-MM-dd}"));
        }
        return (project, dig.Id, fill.Id, off.Id);
    }

    /// <summary>
    /// Rows become "index/kind: SiftNum TrainNumber mileage oil volume" strings for the given areas
    /// on Day, sorted ordinally so the comparison doesn't depend on row order.
    /// </summary>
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
        // Dig on Day has four valid hauls by trucks 1, 2 and 3, with 1+1+2+3 = 7 km, 14 of oil and
        // 40 of volume. Fill's 填土 row has truck 1's two hauls and its 弃土 row has truck 2's one
        // haul. Off, with statistics disabled, gets no row.
        Assert.Equal(["0/取土: 3 4 7 14 40", "1/填土: 1 2 2 4 20", "1/弃土: 1 1 2 4 10"], rows);
        // Refreshing again with a time of day on the date must give the same rows, not doubled
        // ones.
        Assert.True(await app.PostAsync<bool>($"WorkAreaStats/Refresh?date={Day.AddHours(15):s}"));
        Assert.Equal(rows, await DayRowsAsync(dig, fill, off));
    }

    [Fact]
    public async Task StatGroupsByDayOrMonthWithinTheDates()
    {
        var (_, _, fill, _) = await SeedAsync();
        var days = await app.PostAsync<WorkAreaSumStatResponse>("WorkAreaStats/GetWorkAreaStat", new DateFilterRequest { WorkAreaId = fill, MinDate = Day, MaxDate = Day.AddDays(1) });
        // Fill's hauls over the two days give 1+1+2 km on Day and 1 km the next day, for 5 km and
        // 10 of oil. SiftNum 3 matches adding the three daily rows' SiftNum of 1 each.
        Assert.Equal((3, 5m, 10m), (days.SiftNum, days.TotalMileage, days.Totaloil));
        Assert.Equal([(WorkAreaCategory.填土, 30m), (WorkAreaCategory.弃土, 10m)], days.CategoryVolume.Select(c => (c.Value, c.Text)));
        // Value holds the date or kind and Text the amount: 8 = 2+2+4 of oil on Day, and 2 the
        // next day.
        Assert.Equal([(Day, 8m), (Day.AddDays(1), 2m)], days.OilItems.Select(i => (i.Value, i.Text)));
        Assert.Equal([(Day, 30m), (Day.AddDays(1), 10m)], days.VolumeItems.Select(i => (i.Value, i.Text)));

        // Without dates, Type 1 groups all rows by month: March has 8+2 of oil and April has the
        // month-later haul's 2.
        var months = await app.PostAsync<WorkAreaSumStatResponse>("WorkAreaStats/GetWorkAreaStat", new DateFilterRequest { WorkAreaId = fill, Type = 1 });
        Assert.Equal([(new DateTime(2024, 3, 1), 10m), (new DateTime(2024, 4, 1), 2m)], months.OilItems.Select(i => (i.Value, i.Text)));
        Assert.Equal([(new DateTime(2024, 3, 1), 40m), (new DateTime(2024, 4, 1), 10m)], months.VolumeItems.Select(i => (i.Value, i.Text)));
    }

    [Fact]
    public async Task PageHasOneItemPerAreaAndKeepsToTheCategory()
    {
        var (project, dig, fill, off) = await SeedAsync();
        var all = await app.PostAsync<PagedList<WorkAreaStatPageResponse>>("WorkArea/GetWorkAreaPage", new PageWorkAreaStatsRequest { MaxDate = Day.AddDays(1) }, project);
        // Up to Day+1, Fill has hauls 1, 2, 3 and 6 (40), and Dig has those plus haul 4 (50). Off
        // is listed with zeros, and the items come in descending id order.
        Assert.Equal([(off, 0, 0m), (fill, 4, 40m), (dig, 5, 50m)], all.Items.Select(i => (i.Id, i.TrainNumber, i.TotalVolume)));

        var spoil = await app.PostAsync<PagedList<WorkAreaStatPageResponse>>("WorkArea/GetWorkAreaPage", new PageWorkAreaStatsRequest { Category = [WorkAreaCategory.弃土] }, project);
        var item = Assert.Single(spoil.Items);
        // Only Fill has the 弃土 kind, and with no date limit its two 弃土 hauls, on Day and a month
        // later, give 20.
        Assert.Equal((1, fill, 2, 20m), (spoil.TotalCount, item.Id, item.TrainNumber, item.TotalVolume));
        Assert.Equal([WorkAreaCategory.弃土], item.CategoryStatItems.Select(c => c.Value));
    }

    private async Task<List<string>> ExcelAsync(string route, long project)
    {
        // PageSize 1 is sent, yet every area appears, because the exports ignore paging.
        var response = await app.PostAsync(route, new PageWorkAreaStatsRequest { PageSize = 1 }, project);
        Assert.True(response.IsSuccessStatusCode);
        return MiniExcel.Query(await response.Content.ReadAsStreamAsync(), excelType: ExcelType.XLSX)
            .Select(r => string.Join(" ", ((IDictionary<string, object>)r).Values)).ToList();
    }

    [Fact]
    public async Task SummaryExportHasAVolumeColumnPerKind()
    {
        var (project, _, _, _) = await SeedAsync();
        // Over all dates, Fill has 30 of 填土 and 20 of 弃土 in 5 hauls, with 1+1+2+1+1 = 6 km. Dig,
        // the upstream area of every valid haul, has 60 in 6 hauls and 9 km.
        Assert.Equal(
        [
            "作业面名称 作业类型 总作业量（m3） 挖土作业量（m3） 填土作业量（m3） 弃土作业量（m3） 总车次 总里程（KM） 总油耗（L）",
            "Off 填土 0 0 0 0 0 0 0", "Fill 填土/弃土 50 0 30 20 5 6 12", "Dig 取土 60 60 0 0 6 9 18",
        ], await ExcelAsync("WorkArea/ExportWorkAreaStatSummary", project));
    }

    [Fact]
    public async Task DetailExportHasARowPerKindAndAComprehensiveRow()
    {
        var (project, _, _, _) = await SeedAsync();
        // Each area gets a row per kind plus a 总量 row, and Off still shows zeros.
        Assert.Equal(
        [
            "作业面名称 作业大区 作业类型 车次 总里程（KM） 总油耗（L） 作业量（m3）",
            "Off North 填土 0 0 0 0", "Off North 总量 0 0 0 0",
            "Fill North 填土 3 3 6 30", "Fill North 弃土 2 3 6 20", "Fill North 总量 5 6 12 50",
            "Dig North 取土 6 9 18 60", "Dig North 总量 6 9 18 60",
        ], await ExcelAsync("WorkArea/ExportWorkAreaStatDetail", project));
    }
}

/// <summary>
/// The scheduler on a host of its own that ticks the last positions each second.
/// </summary>
[Collection("app")]
public class SchedulerTests(SchedulerTests.TickingApp app) : IClassFixture<SchedulerTests.TickingApp>
{
    /// <summary>
    /// A separate fixture keeps the one-second schedule on this host only, not on the shared one.
    /// </summary>
    public class TickingApp : AppFixture
    {
        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            base.ConfigureWebHost(builder);
            // The interval is given in TimeSpan form, here one second.
            builder.UseSetting("Scheduler:earthwork.dumptruck.lastposition", "00:00:01");
        }
    }

    [Fact]
    public async Task ReportedPositionsReachTheTruckWithoutAnyCall()
    {
        var project = app.NewProject();
        var truck = await app.SetTruckAsync(project, "ticked");
        await app.ReportAsync(app.Gps(project, "ticked"), 120.1, 30.2, 15000, DateTime.Now);

        DumpTruckResponse state = null;
        // The test waits up to 50 × 200 ms, which is 10 seconds, for the scheduler to move the
        // report onto the truck.
        for (var i = 0; i < 50 && state?.CurrentPosition != "120.1,30.2"; i++)
        {
            await Task.Delay(200);
            state = await app.PostAsync<DumpTruckResponse>("DumpTruck/Get", new KeyDumpTruckRequest { Id = truck }, project);
        }
        // A speed of 15000 is read as Moving.
        Assert.Equal(("120.1,30.2", "Moving"), (state.CurrentPosition, state.State?.Value));
    }
}
