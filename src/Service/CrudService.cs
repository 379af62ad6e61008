/*
 * Serves one entity's CRUD to derived services through a scoped EarthworkDbContext and
 * CurrentUser. Reads pass through the context's query filters. SetAsync and SyncAsync funnel into
 * SaveAsync, which maps the request, stamps audit columns, fills owner and project, then saves
 * once. Derived services reuse the protected helpers and can override UserIdOf.
 */
using Mapster;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// The common CRUD of the entity services: Page, GetList, Get, Set, Sync and Delete over one
/// entity, mapped with Mapster. Every entity service derives from it.
/// </summary>
public abstract class CrudService<TEntity, TItem, TResponse, TSet, TKey, TPage, TList>(EarthworkDbContext db, CurrentUser user) : IService
    where TEntity : class, IBaseId
    where TKey : IBaseId
    where TPage : PageRequest
{
    protected EarthworkDbContext Db => db;

    protected CurrentUser User => user;

    /// <summary>
    /// Ordering by Id, highest first, gives Skip and Take a stable order across pages.
    /// </summary>
    public virtual async Task<IPagedList<TItem>> PageAsync(TPage request, CancellationToken cancellationToken = default)
        => await ToPageAsync(db.Set<TEntity>().OrderByDescending(e => e.Id), request, e => e.Adapt<TItem>(), cancellationToken);

    public virtual async Task<IEnumerable<TItem>> GetListAsync(TList request, CancellationToken cancellationToken = default)
        => (await db.Set<TEntity>().OrderByDescending(e => e.Id).ToListAsync(cancellationToken)).Adapt<List<TItem>>();

    /// <summary>
    /// An unknown or filtered-out Id answers default, which is null for a class response.
    /// </summary>
    public virtual async Task<TResponse> GetAsync(TKey request, CancellationToken cancellationToken = default)
    {
        var entity = await FindAsync(request.Id, cancellationToken);
        return entity == null ? default : entity.Adapt<TResponse>();
    }

    public virtual async Task<bool> SetAsync(TSet request, CancellationToken cancellationToken = default)
        => await SaveAsync(request, cancellationToken) != null;

    public virtual async Task<bool> SyncAsync(SyncRequest<TSet> request, CancellationToken cancellationToken = default)
    {
        // Each SetAsync saves on its own, but inside this one transaction.
        await using var transaction = await db.Database.BeginTransactionAsync(cancellationToken);
        // Null Items counts as empty: nothing is saved and the call answers true.
        foreach (var item in request.Items ?? [])
        {
            if (!await SetAsync(item, cancellationToken))
            {
                // Leaving without a commit disposes the transaction, which rolls back the items
                // already saved.
                return false;
            }
        }
        await transaction.CommitAsync(cancellationToken);
        return true;
    }

    public virtual async Task<bool> DeleteAsync(TKey request, CancellationToken cancellationToken = default)
    {
        var entity = await FindAsync(request.Id, cancellationToken);
        if (entity == null)
        {
            return false;
        }
        // This is a hard delete, even for entities that have IsDeleted.
        db.Remove(entity);
        await db.SaveChangesAsync(cancellationToken);
        return true;
    }

    protected Task<TEntity> FindAsync(long id, CancellationToken cancellationToken)
        => db.Set<TEntity>().FirstOrDefaultAsync(e => e.Id == id, cancellationToken);

    /// <summary>
    /// Id 0 inserts with CreateTime, else the row is updated with ModifyTime; null when the Id is
    /// unknown. Owner and project left at 0 come from the signed-in user.
    /// </summary>
    protected async Task<TEntity> SaveAsync(TSet request, CancellationToken cancellationToken, Action<TEntity> fill = null)
    {
        // Creates a fresh entity from the request, used to read the Id and, for an insert, added
        // as it is.
        var entity = request.Adapt<TEntity>();
        EntityEntry<TEntity> entry;
        if (entity.Id == 0)
        {
            entry = db.Add(entity);
            Stamp(entry, "CreateTime", "CreateBy", request);
        }
        else
        {
            // The stored row is loaded through the query filters, so a soft-deleted row counts as
            // unknown and SetAsync answers false.
            entity = await FindAsync(entity.Id, cancellationToken);
            if (entity == null)
            {
                return null;
            }
            // Members the request lacks keep their stored values on the tracked row.
            request.Adapt(entity);
            entry = db.Entry(entity);
            Stamp(entry, "ModifyTime", "ModifyBy", request);
        }
        foreach (var (name, value) in new[] { ("OwnerId", user.OwnerId), ("ProjectId", user.ProjectId) })
        {
            // Checked per column. With OwnerId 0 in the request and 7 for the user, 7 is saved,
            // while an OwnerId of 5 stays 5. The cast needs a long column.
            if (entry.Metadata.FindProperty(name) != null && (long)entry.Property(name).CurrentValue == 0)
            {
                entry.Property(name).CurrentValue = value;
            }
        }
        // Runs after stamping and defaults, so a derived service can still override them before
        // the single save.
        fill?.Invoke(entity);
        await db.SaveChangesAsync(cancellationToken);
        return entity;
    }

    /// <summary>
    /// Soft delete: IsDeleted, DeleteBy and DeletedTime; false when the Id is unknown.
    /// </summary>
    protected async Task<bool> SoftDeleteAsync(long id, CancellationToken cancellationToken)
    {
        var entity = await FindAsync(id, cancellationToken);
        if (entity == null)
        {
            return false;
        }
        var entry = db.Entry(entity);
        // Set by name, so an entity without these three columns makes Property throw.
        entry.Property("IsDeleted").CurrentValue = true;
        entry.Property("DeleteBy").CurrentValue = user.UserId;
        entry.Property("DeletedTime").CurrentValue = DateTime.Now;
        await db.SaveChangesAsync(cancellationToken);
        return true;
    }

    /// <summary>
    /// The acting user of a Set request.
    /// </summary>
    protected virtual long UserIdOf(TSet request) => user.UserId;

    /// <summary>
    /// TotalCount counts the whole query. Then PageIndex 3 with PageSize 20 skips 40 rows and takes
    /// 20, and map runs in memory on the loaded rows.
    /// </summary>
    protected static async Task<IPagedList<TOut>> ToPageAsync<TSource, TOut>(IQueryable<TSource> query, PageRequest page, Func<TSource, TOut> map, CancellationToken cancellationToken)
    {
        return new PagedList<TOut>
        {
            PageIndex = page.PageIndex,
            PageSize = page.PageSize,
            TotalCount = await query.CountAsync(cancellationToken),
            Items = (await query.Skip((page.PageIndex - 1) * page.PageSize).Take(page.PageSize).ToListAsync(cancellationToken)).Select(map).ToList(),
        };
    }

    /// <summary>
    /// Sets only the columns the entity has, so a HaulingLog gets CreateTime on insert but nothing
    /// on update.
    /// </summary>
    private void Stamp(EntityEntry<TEntity> entry, string time, string by, TSet request)
    {
        if (entry.Metadata.FindProperty(time) != null)
        {
            entry.Property(time).CurrentValue = DateTime.Now;
        }
        if (entry.Metadata.FindProperty(by) != null)
        {
            entry.Property(by).CurrentValue = UserIdOf(request);
        }
    }
}
