/*
 * Maintains work areas, their fence polygons and centres, and their statistics. Both SetAsync
 * overloads save through SaveWorkAreaAsync, which rejects a fence that overlaps another area of
 * the project, builds the geometry, saves, and reloads the project's cached fences in
 * GeoFenceService. Changes to a single area go through ChangeAsync, which also reloads the fences,
 * so each write path here leaves the cache matching the database. AreaStatsAsync gathers the
 * per-kind sums that the statistics page and both exports share.
 */
using Mapster;

using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

using RenneVik.Earthwork.Entity;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using WorkAreaCategoryEntity = RenneVik.Earthwork.Entity.WorkAreaCategory;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// Work areas and their fences.
/// </summary>
public class WorkAreaService(EarthworkDbContext db, CurrentUser user, IGeoFenceService geoFence, IWorkAreaCategoryService categories, IWorkAreaStatsService stats)
    : CrudService<WorkArea, WorkAreaItemResponse, WorkAreaResponse, SetWorkAreaRequest, KeyWorkAreaRequest, PageWorkAreaRequest, ListWorkAreaRequest>(db, user),
    IWorkAreaService
{
    /// <summary>
    /// Saves the area with its fence and centre, then its kinds.
    /// </summary>
    [ActionName("SetWorkArea")]
    public async Task<bool> SetAsync(WorkAreaCategoryRequest request, CancellationToken cancellationToken = default)
    {
        // Id 0 starts from an empty request; otherwise the stored area is adapted into one and the
        // request's members are mapped onto it. An unknown Id returns false before anything is
        // saved.
        var set = request.Id == 0 ? new SetWorkAreaRequest() : (await FindAsync(request.Id, cancellationToken))?.Adapt<SetWorkAreaRequest>();
        if (set == null)
        {
            return false;
        }
        var area = await SaveWorkAreaAsync(request.Adapt(set), cancellationToken);
        // The kinds are replaced only after the area is saved, using its Id, which a new area gets
        // from the save.
        return area != null && await categories.SetAsync(area.Id, request.Categorys, cancellationToken);
    }

    /// <summary>
    /// A plain Set gets the same overlap check and fence reload as SetWorkArea, but leaves the
    /// kinds alone.
    /// </summary>
    public override async Task<bool> SetAsync(SetWorkAreaRequest request, CancellationToken cancellationToken = default)
        => await SaveWorkAreaAsync(request, cancellationToken) != null;

    /// <summary>
    /// Reloads the fences of the items' projects once the transaction has ended, so that a refused
    /// Sync leaves only the stored fences.
    /// </summary>
    public override async Task<bool> SyncAsync(SyncRequest<SetWorkAreaRequest> request, CancellationToken cancellationToken = default)
    {
        try
        {
            return await base.SyncAsync(request, cancellationToken);
        }
        finally
        {
            // Runs even when base.SyncAsync throws. An item with ProjectId 0 counts as the current
            // user's project, so items with ProjectIds 0, 5 and 5 and a user in project 3 reload
            // projects 3 and 5 once each.
            foreach (var projectId in (request.Items ?? []).Select(i => i.ProjectId == 0 ? User.ProjectId : i.ProjectId).Distinct())
            {
                await geoFence.RefreshAsync(projectId, cancellationToken);
            }
        }
    }

    /// <summary>
    /// The base delete runs only for a found area, followed by a save and a fence reload.
    /// </summary>
    public override Task<bool> DeleteAsync(KeyWorkAreaRequest request, CancellationToken cancellationToken = default)
        => ChangeAsync(request.Id, _ => base.DeleteAsync(request, cancellationToken), cancellationToken);

    /// <summary>
    /// After the reload, a disabled area is gone from the cached fences, so positions inside it no
    /// longer make visits.
    /// </summary>
    public Task<bool> SetDisabledAsync(KeyValuePair<long, bool> request, CancellationToken cancellationToken = default)
        => ChangeAsync(request.Key, area => area.IsDisabled = request.Value, cancellationToken);

    /// <summary>
    /// IsDisabledStatistics does not change the fences, but the reload happens all the same.
    /// </summary>
    public Task<bool> SetDisabledStatAsync(KeyValuePair<long, bool> request, CancellationToken cancellationToken = default)
        => ChangeAsync(request.Key, area => area.IsDisabledStatistics = request.Value, cancellationToken);

    /// <summary>
    /// Soft-deletes through ChangeAsync, so the project's fences are reloaded afterwards.
    /// </summary>
    public Task<bool> SetDeleteAsync(long id, CancellationToken cancellationToken = default)
        => ChangeAsync(id, area => SoftDeleteAsync(area.Id, cancellationToken), cancellationToken);

    public Task<bool> UpdateOutIdAsync(KeyValue<long, int> item, CancellationToken cancellationToken = default)
        => ChangeAsync(item.Key, area => area.OutId = item.Value, cancellationToken);

    /// <summary>
    /// The change does nothing: the call only reloads the fences of the area's project, or returns
    /// false for an unknown Id.
    /// </summary>
    public Task<bool> SyncGeoFenceAsync(long id, CancellationToken cancellationToken = default)
        => ChangeAsync(id, _ => Task.CompletedTask, cancellationToken);

    /// <summary>
    /// The current project's areas with their kinds, fence points and centre.
    /// </summary>
    public async Task<IEnumerable<WorkAreaCategoryCorrelationResponse>> GetItemsAsync(CancellationToken cancellationToken = default)
    {
        // Disabled areas are included. The kinds keep the order of their row Ids.
        var areas = await Db.Set<WorkArea>().Where(a => a.ProjectId == User.ProjectId).OrderByDescending(a => a.Id).ToListAsync(cancellationToken);
        var ids = areas.Select(a => a.Id).ToList();
        var kinds = await Db.Set<WorkAreaCategoryEntity>().Where(c => ids.Contains(c.WAId)).OrderBy(c => c.Id).ToListAsync(cancellationToken);
        return areas.Select(area =>
        {
            var item = area.Adapt<WorkAreaCategoryCorrelationResponse>();
            item.Categorys = kinds.Where(c => c.WAId == area.Id).Select(c => (Enums.WorkAreaCategory)c.Category).ToList();
            // The shell is a closed ring whose last point repeats the first, so a square fence
            // gives five points.
            item.FenceAreaItems = Enumerable.Range(0, area.FenceArea.Shell.NumPoints).Select(i => area.FenceArea.Shell.GetPointN(i).ToCoordinatePoint()).ToList();
            item.CenterCoordinate = area.Center.ToCoordinatePoint();
            return item;
        }).ToList();
    }

    /// <summary>
    /// Not limited to the current project: every area that is not disabled, newest first.
    /// </summary>
    public async Task<IEnumerable<ValueText<long>>> GetEffectiveItems(CancellationToken cancellationToken = default)
        => await Db.Set<WorkArea>()
            .Where(a => !a.IsDisabled)
            .OrderByDescending(a => a.Id)
            .Select(a => new ValueText<long> { Value = a.Id, Text = a.Name })
            .ToListAsync(cancellationToken);

    /// <summary>
    /// Builds the fence and centre, refuses a fence that overlaps another area of the project,
    /// saves and reloads the project's fences; null when the Id is unknown.
    /// </summary>
    private async Task<WorkArea> SaveWorkAreaAsync(SetWorkAreaRequest request, CancellationToken cancellationToken)
    {
        // ProjectId 0 means the signed-in user's project.
        var projectId = request.ProjectId == 0 ? User.ProjectId : request.ProjectId;
        var overlaps = (await geoFence.CheckIntersectionAsync(request, projectId, cancellationToken)).ToList();
        if (overlaps.Count > 0)
        {
            // The names of all overlapping areas go into the message in Id order, and nothing is
            // saved.
            var names = await Db.Set<WorkArea>().Where(a => overlaps.Contains(a.Id)).OrderBy(a => a.Id).Select(a => a.Name).ToListAsync(cancellationToken);
            throw new ValidationException($"The fence overlaps the work areas: {string.Join(", ", names)}.");
        }
        // The callback sets the geometry on the entity before it is stored; the centre keeps the
        // X, Y, Z and M of CenterCoordinate.
        var area = await SaveAsync(request, cancellationToken, area =>
        {
            var center = request.CenterCoordinate;
            area.FenceArea = request.FenceAreaItems.ToGeoPolygon();
            area.Center = ObjectExtentions.factory.CreatePoint(new CoordinateZM(center.X, center.Y, center.Z, center.M));
        });
        if (area != null)
        {
            // The reload comes after the save, so LoadAsync reads the new fence. A null area means
            // nothing was saved and nothing is reloaded.
            await geoFence.RefreshAsync(area.ProjectId, cancellationToken);
        }
        return area;
    }

    /// <summary>
    /// Applies a change to one area and reloads the fences of its project; false when the Id is
    /// unknown.
    /// </summary>
    private async Task<bool> ChangeAsync(long id, Func<WorkArea, Task> change, CancellationToken cancellationToken)
    {
        var area = await FindAsync(id, cancellationToken);
        if (area == null)
        {
            return false;
        }
        // The order is change, save, reload; the reload must follow the save, or LoadAsync would
        // read the old state into the cache.
        await change(area);
        await Db.SaveChangesAsync(cancellationToken);
        await geoFence.RefreshAsync(area.ProjectId, cancellationToken);
        return true;
    }

    private Task<bool> ChangeAsync(long id, Action<WorkArea> change, CancellationToken cancellationToken)
        => ChangeAsync(id, area =>
        {
            change(area);
            return Task.CompletedTask;
        }, cancellationToken);

    public Task<WorkAreaSumStatResponse> GetWorkAreaStatAsync(DateFilterRequest request, CancellationToken cancellationToken = default)
        => stats.GetWorkAreaStatAsync(request, cancellationToken);

    public async Task<IPagedList<WorkAreaStatPageResponse>> GetWorkAreaPageAsync(PageWorkAreaStatsRequest request, CancellationToken cancellationToken = default)
    {
        // TotalCount counts every matching area, not just the ones on the page.
        var (count, items) = await AreaStatsAsync(request, true, cancellationToken);
        return new PagedList<WorkAreaStatPageResponse> { PageIndex = request.PageIndex, PageSize = request.PageSize, TotalCount = count, Items = items };
    }

    public async Task<FileResult> ExportWorkAreaStatSummaryAsync(PageWorkAreaStatsRequest request, CancellationToken cancellationToken = default)
    {
        // Takes all matching areas, without paging.
        var (_, items) = await AreaStatsAsync(request, false, cancellationToken);
        return await ExcelExport.ToFileAsync(items.Adapt<List<ExportWorkAreaStatSummaryResponse>>(), "作业面统计概要信息.xlsx", cancellationToken);
    }

    /// <summary>
    /// Per area one row per kind, then its Comprehensive row with the totals.
    /// </summary>
    public async Task<FileResult> ExportWorkAreaStatDetailAsync(PageWorkAreaStatsRequest request, CancellationToken cancellationToken = default)
    {
        var (_, items) = await AreaStatsAsync(request, false, cancellationToken);
        static ExportWorkAreaStatDetailResponse Row(WorkAreaStatPageResponse area, Enums.WorkAreaCategory category, CategoryStatItemResponse totals)
        {
            var row = area.Adapt<ExportWorkAreaStatDetailResponse>();
            totals?.Adapt(row);
            row.Category = category;
            return row;
        }
        // An area with the kinds 取土 and 填土 gives three rows: 取土, 填土 and Comprehensive. Each row
        // starts from the area's totals. A kind row then takes that kind's sums, while the
        // Comprehensive row, given null, keeps the area's totals.
        var rows = items.SelectMany(area => area.CategoryStatItems.Select(c => Row(area, c.Value, c.Text)).Append(Row(area, Enums.WorkAreaCategory.Comprehensive, null)));
        return await ExcelExport.ToFileAsync(rows, "作业面统计详细信息.xlsx", cancellationToken);
    }

    /// <summary>
    /// The current project's areas (AreaId 0 = all) of a kind in Category (empty = all), newest
    /// first, one page of them or all: per kind (those of Category) the sums of its statistics in the
    /// dates, and the totals.
    /// </summary>
    private async Task<(int Count, List<WorkAreaStatPageResponse> Items)> AreaStatsAsync(PageWorkAreaStatsRequest request, bool paged, CancellationToken cancellationToken)
    {
        var categories = (request.Category ?? []).Select(c => (int)c).ToList();
        // request.AreaId is compared with the area's AreaId column, not its Id, and 0 means every
        // area. When Category is set, an area needs at least one kind row among those kinds.
        var areas = Db.Set<WorkArea>()
            .Where(a => a.ProjectId == User.ProjectId && (request.AreaId == 0 || a.AreaId == request.AreaId)
                && (categories.Count == 0 || Db.Set<WorkAreaCategoryEntity>().Any(c => c.WAId == a.Id && categories.Contains(c.Category))))
            .OrderByDescending(a => a.Id);
        var count = await areas.CountAsync(cancellationToken);
        // PageIndex starts at 1, so page 2 with a size of 20 skips 20 areas.
        var list = await (paged ? areas.Skip((request.PageIndex - 1) * request.PageSize).Take(request.PageSize) : areas)
            .Select(a => new { a.Id, a.Name, a.AreaName })
            .ToListAsync(cancellationToken);
        var ids = list.Select(a => a.Id).ToList();
        // Only kinds in Category are kept, and Distinct drops repeated kind rows so each kind
        // appears once per area.
        var kinds = await Db.Set<WorkAreaCategoryEntity>()
            .Where(c => ids.Contains(c.WAId) && (categories.Count == 0 || categories.Contains(c.Category)))
            .Select(c => new { c.WAId, c.Category })
            .Distinct()
            .ToListAsync(cancellationToken);
        // A null MinDate or MaxDate leaves that end open; both ends are inclusive.
        var rows = await Db.Set<WorkAreaStats>()
            .Where(s => ids.Contains(s.WAId) && (request.MinDate == null || s.StatDate >= request.MinDate) && (request.MaxDate == null || s.StatDate <= request.MaxDate))
            .ToListAsync(cancellationToken);
        static CategoryStatItemResponse Total(IEnumerable<CategoryStatItemResponse> items) => new()
        {
            SiftNum = items.Sum(i => i.SiftNum),
            TrainNumber = items.Sum(i => i.TrainNumber),
            TotalMileage = items.Sum(i => i.TotalMileage),
            Totaloil = items.Sum(i => i.Totaloil),
            TotalVolume = items.Sum(i => i.TotalVolume),
        };
        return (count, list.Select(area =>
        {
            // The kinds are sorted by value; a kind with no stats rows in the dates gets all
            // zeros.
            var items = kinds.Where(k => k.WAId == area.Id).OrderBy(k => k.Category)
                .Select(k => new ValueText<Enums.WorkAreaCategory, CategoryStatItemResponse>
                {
                    Value = (Enums.WorkAreaCategory)k.Category,
                    Text = Total(rows.Where(s => s.WAId == area.Id && s.Category == k.Category).Adapt<List<CategoryStatItemResponse>>()),
                })
                .ToList();
            // An area's totals are the sums of its kind totals, so only the kinds shown count: 取土
            // with a TotalVolume of 30 and 填土 with 20 give 50.
            var item = Total(items.Select(i => i.Text)).Adapt<WorkAreaStatPageResponse>();
            (item.Id, item.WorkAreaName, item.AreaName, item.CategoryStatItems) = (area.Id, area.Name, area.AreaName, items);
            return item;
        }).ToList());
    }
}
