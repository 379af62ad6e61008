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
public class WorkAreaService(EarthworkDbContext db, CurrentUser user, IGeoFenceService geoFence, IWorkAreaCategoryService categories)
    : CrudService<WorkArea, WorkAreaItemResponse, WorkAreaResponse, SetWorkAreaRequest, KeyWorkAreaRequest, PageWorkAreaRequest, ListWorkAreaRequest>(db, user),
    IWorkAreaService
{
    /// <summary>
    /// Saves the area with its fence and centre, then its kinds.
    /// </summary>
    [ActionName("SetWorkArea")]
    public async Task<bool> SetAsync(WorkAreaCategoryRequest request, CancellationToken cancellationToken = default)
    {
        var set = request.Id == 0 ? new SetWorkAreaRequest() : (await FindAsync(request.Id, cancellationToken))?.Adapt<SetWorkAreaRequest>();
        if (set == null)
        {
            return false;
        }
        var area = await SaveWorkAreaAsync(request.Adapt(set), cancellationToken);
        return area != null && await categories.SetAsync(area.Id, request.Categorys, cancellationToken);
    }

    public override async Task<bool> SetAsync(SetWorkAreaRequest request, CancellationToken cancellationToken = default)
        => await SaveWorkAreaAsync(request, cancellationToken) != null;

    public override Task<bool> DeleteAsync(KeyWorkAreaRequest request, CancellationToken cancellationToken = default)
        => ChangeAsync(request.Id, _ => base.DeleteAsync(request, cancellationToken), cancellationToken);

    public Task<bool> SetDisabledAsync(KeyValuePair<long, bool> request, CancellationToken cancellationToken = default)
        => ChangeAsync(request.Key, area => area.IsDisabled = request.Value, cancellationToken);

    public Task<bool> SetDisabledStatAsync(KeyValuePair<long, bool> request, CancellationToken cancellationToken = default)
        => ChangeAsync(request.Key, area => area.IsDisabledStatistics = request.Value, cancellationToken);

    public Task<bool> SetDeleteAsync(long id, CancellationToken cancellationToken = default)
        => ChangeAsync(id, area => SoftDeleteAsync(area.Id, cancellationToken), cancellationToken);

    public Task<bool> UpdateOutIdAsync(KeyValue<long, int> item, CancellationToken cancellationToken = default)
        => ChangeAsync(item.Key, area => area.OutId = item.Value, cancellationToken);

    public Task<bool> SyncGeoFenceAsync(long id, CancellationToken cancellationToken = default)
        => ChangeAsync(id, _ => Task.CompletedTask, cancellationToken);

    /// <summary>
    /// The current project's areas with their kinds, fence points and centre.
    /// </summary>
    public async Task<IEnumerable<WorkAreaCategoryCorrelationResponse>> GetItemsAsync(CancellationToken cancellationToken = default)
    {
        var areas = await Db.Set<WorkArea>().Where(a => a.ProjectId == User.ProjectId).OrderByDescending(a => a.Id).ToListAsync(cancellationToken);
        var ids = areas.Select(a => a.Id).ToList();
        var kinds = await Db.Set<WorkAreaCategoryEntity>().Where(c => ids.Contains(c.WAId)).OrderBy(c => c.Id).ToListAsync(cancellationToken);
        return areas.Select(area =>
        {
            var item = area.Adapt<WorkAreaCategoryCorrelationResponse>();
            item.Categorys = kinds.Where(c => c.WAId == area.Id).Select(c => (Enums.WorkAreaCategory)c.Category).ToList();
            item.FenceAreaItems = Enumerable.Range(0, area.FenceArea.Shell.NumPoints).Select(i => area.FenceArea.Shell.GetPointN(i).ToCoordinatePoint()).ToList();
            item.CenterCoordinate = area.Center.ToCoordinatePoint();
            return item;
        }).ToList();
    }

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
        var projectId = request.ProjectId == 0 ? User.ProjectId : request.ProjectId;
        var overlaps = (await geoFence.CheckIntersectionAsync(request, projectId, cancellationToken)).ToList();
        if (overlaps.Count > 0)
        {
            var names = await Db.Set<WorkArea>().Where(a => overlaps.Contains(a.Id)).OrderBy(a => a.Id).Select(a => a.Name).ToListAsync(cancellationToken);
            throw new ValidationException($"The fence overlaps the work areas: {string.Join(", ", names)}.");
        }
        var area = await SaveAsync(request, cancellationToken, area =>
        {
            var center = request.CenterCoordinate;
            area.FenceArea = request.FenceAreaItems.ToGeoPolygon();
            area.Center = ObjectExtentions.factory.CreatePoint(new CoordinateZM(center.X, center.Y, center.Z, center.M));
        });
        if (area != null)
        {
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
        => throw new NotImplementedException();

    public Task<IPagedList<WorkAreaStatPageResponse>> GetWorkAreaPageAsync(PageWorkAreaStatsRequest request, CancellationToken cancellationToken = default)
        => throw new NotImplementedException();

    public Task<FileResult> ExportWorkAreaStatSummaryAsync(PageWorkAreaStatsRequest request, CancellationToken cancellationToken = default)
        => throw new NotImplementedException();

    public Task<FileResult> ExportWorkAreaStatDetailAsync(PageWorkAreaStatsRequest request, CancellationToken cancellationToken = default)
        => throw new NotImplementedException();
}
