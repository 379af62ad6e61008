/*
 * Builds and reads per-day statistics rows (WorkAreaStats) for work areas, with the plain create,
 * read, update and delete calls coming from the CrudService base. RefreshAsync recomputes one
 * whole day. It matches that day's valid HaulingLog rows against the distinct (work area,
 * category) pairs of work areas whose statistics are not disabled. It then swaps the day's old
 * rows for new ones in one transaction. GetWorkAreaStatAsync reads one work area's rows over an
 * optional date range and totals them per category and per day or month. The two methods share
 * only the WorkAreaStats table, so a read shows whatever the last refresh of each day wrote.
 */
using Microsoft.EntityFrameworkCore;

using RenneVik.Earthwork.Entity;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

using WorkAreaCategory = RenneVik.Enums.WorkAreaCategory;
using WorkAreaCategoryEntity = RenneVik.Earthwork.Entity.WorkAreaCategory;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// Daily statistics per work area and kind, built from the valid hauls.
/// </summary>
public class WorkAreaStatsService(EarthworkDbContext db, CurrentUser user)
    : CrudService<WorkAreaStats, WorkAreaStatsItemResponse, WorkAreaStatsResponse, SetWorkAreaStatsRequest, KeyWorkAreaStatsRequest, PageWorkAreaStatsRequest, ListWorkAreaStatsRequest>(db, user), IWorkAreaStatsService
{
    /// <summary>
    /// MinDate and MaxDate are inclusive and either may be null for an open end. The matching rows
    /// are loaded into memory and all grouping and summing happens there.
    /// </summary>
    public async Task<WorkAreaSumStatResponse> GetWorkAreaStatAsync(DateFilterRequest request, CancellationToken cancellationToken = default)
    {
        var rows = await Db.Set<WorkAreaStats>()
            .Where(s => s.WAId == request.WorkAreaId && (request.MinDate == null || s.StatDate >= request.MinDate) && (request.MaxDate == null || s.StatDate <= request.MaxDate))
            .ToListAsync(cancellationToken);
        // Type 1 groups by month, keyed by the month's first day; any other value groups by
        // calendar day. For example, rows on 3 and 17 March give one key, 1 March, under Type 1,
        // and two keys otherwise. Ordering by key keeps OilItems and VolumeItems in time order and
        // on the same keys.
        var periods = rows.GroupBy(s => request.Type == 1 ? new DateTime(s.StatDate.Year, s.StatDate.Month, 1) : s.StatDate.Date).OrderBy(g => g.Key).ToList();
        // With no rows, the sums are 0 and every list is empty. CategoryVolume is sorted by the
        // stored category number before the cast to the enum.
        return new WorkAreaSumStatResponse
        {
            SiftNum = rows.Sum(s => s.SiftNum),
            TotalMileage = rows.Sum(s => s.TotalMileage),
            Totaloil = rows.Sum(s => s.Totaloil),
            CategoryVolume = rows.GroupBy(s => s.Category).OrderBy(g => g.Key)
                .Select(g => new ValueText<WorkAreaCategory, decimal> { Value = (WorkAreaCategory)g.Key, Text = g.Sum(s => s.TotalVolume) }).ToList(),
            OilItems = periods.Select(g => new ValueText<DateTime, decimal> { Value = g.Key, Text = g.Sum(s => s.Totaloil) }).ToList(),
            VolumeItems = periods.Select(g => new ValueText<DateTime, decimal> { Value = g.Key, Text = g.Sum(s => s.TotalVolume) }).ToList(),
        };
    }

    /// <summary>
    /// Replaces the date's rows: per work area (statistics not disabled) and kind, the day's valid
    /// hauls that load there (取土) or unload there with that kind as Category.
    /// </summary>
    public async Task<bool> RefreshAsync(DateTime date, CancellationToken cancellationToken = default)
    {
        // The window [day, next) is half-open on UpInTime, so a haul loaded exactly at midnight
        // counts for the new day only.
        var day = date.Date;
        var next = day.AddDays(1);
        var hauls = await Db.Set<HaulingLog>()
            .Where(h => h.IsValid && h.UpInTime >= day && h.UpInTime < next)
            .Select(h => new { h.TruckId, h.UpAreaId, h.DownAreaId, h.Category, h.Distance, h.Totaloil, h.Volume })
            .ToListAsync(cancellationToken);
        // Distinct keeps a work area that lists the same category twice from producing two
        // identical stats rows.
        var kinds = await Db.Set<WorkAreaCategoryEntity>()
            .Where(c => Db.Set<WorkArea>().Any(a => a.Id == c.WAId && !a.IsDisabledStatistics))
            .Select(c => new { c.WAId, c.Category })
            .Distinct()
            .ToListAsync(cancellationToken);
        // For the 取土 kind, a haul counts at its loading area (UpAreaId) whatever its own Category.
        // For any other kind, it counts at its unloading area only when its Category matches. For
        // example, a haul with UpAreaId 5, DownAreaId 8 and Category X feeds (5, 取土) and (8, X)
        // but not (8, Y). Pairs without hauls get no row. SiftNum counts distinct trucks, while
        // TrainNumber counts hauls.
        var rows = kinds
            .Select(k => (Kind: k, Hauls: hauls.Where(h => k.Category == (int)WorkAreaCategory.取土 ? h.UpAreaId == k.WAId : h.DownAreaId == k.WAId && h.Category == k.Category).ToList()))
            .Where(x => x.Hauls.Count > 0)
            .Select(x => new WorkAreaStats
            {
                WAId = x.Kind.WAId,
                StatDate = day,
                Category = x.Kind.Category,
                SiftNum = x.Hauls.Select(h => h.TruckId).Distinct().Count(),
                TrainNumber = x.Hauls.Count,
                TotalMileage = x.Hauls.Sum(h => h.Distance),
                Totaloil = x.Hauls.Sum(h => h.Totaloil),
                TotalVolume = x.Hauls.Sum(h => h.Volume),
            });
        // If anything throws before CommitAsync, disposing the uncommitted transaction rolls the
        // delete back, so the day's previous rows survive.
        await using var transaction = await Db.Database.BeginTransactionAsync(cancellationToken);
        // The delete runs straight in the database and removes every row of the day. Work areas
        // that now have no hauls, or are disabled, therefore lose their old numbers instead of
        // keeping them.
        await Db.Set<WorkAreaStats>().Where(s => s.StatDate == day).ExecuteDeleteAsync(cancellationToken);
        Db.AddRange(rows);
        await Db.SaveChangesAsync(cancellationToken);
        await transaction.CommitAsync(cancellationToken);
        // Failures surface as exceptions, so a result that returns is always true.
        return true;
    }
}
