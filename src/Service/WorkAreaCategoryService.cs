/*
 * Stores the kinds of each work area as one row per area and kind. The common CRUD handles single
 * rows, and SetAsync replaces an area's whole set in one save. HaulingLogService and the work-area
 * statistics read these rows.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Enums;
using WorkAreaCategoryEntity = RenneVik.Earthwork.Entity.WorkAreaCategory;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// The kinds of each work area.
/// </summary>
public class WorkAreaCategoryService(EarthworkDbContext db, CurrentUser user)
    : CrudService<WorkAreaCategoryEntity, WorkAreaCategoryItemResponse, WorkAreaCategoryResponse, SetWorkAreaCategoryRequest, KeyWorkAreaCategoryRequest, PageWorkAreaCategoryRequest, ListWorkAreaCategoryRequest>(db, user),
    IWorkAreaCategoryService
{
    /// <summary>
    /// Replaces the area's kinds with the list.
    /// </summary>
    [ActionName("SetCategorys")]
    public async Task<bool> SetAsync(long wAId, IEnumerable<WorkAreaCategory> Categorys, CancellationToken cancellationToken = default)
    {
        // The removal and the insertion go into the same SaveChangesAsync. A null list leaves the
        // area with no kinds, and a kind listed twice is stored twice.
        Db.RemoveRange(await Db.Set<WorkAreaCategoryEntity>().Where(c => c.WAId == wAId).ToListAsync(cancellationToken));
        Db.AddRange((Categorys ?? []).Select(c => new WorkAreaCategoryEntity { WAId = wAId, Category = (int)c }));
        await Db.SaveChangesAsync(cancellationToken);
        // Returns true whenever the save does not throw, even for an empty list.
        return true;
    }
}
