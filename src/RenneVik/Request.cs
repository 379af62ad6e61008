/*
 * Left unset, PageRequest asks for page 1 of 20 rows; CrudService turns PageIndex 2 into skipping
 * 20 rows.
 */
namespace RenneVik.Request;

public interface IRequest
{
}

public class PageRequest : IRequest
{
    /// <summary>
    /// Page number, from 1.
    /// </summary>
    public virtual int PageIndex { get; set; } = 1;

    public virtual int PageSize { get; set; } = 20;
}

public class SyncRequest<T> : IRequest
{
    public virtual IEnumerable<T> Items { get; set; }
}
