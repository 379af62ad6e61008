/*
 * Shared contracts. CrudService needs IBaseId to find rows by Id, and HttpClientProxy reads an
 * IPagedList answer into PagedList, the settable form that the JSON serializer can fill.
 */
namespace RenneVik.Core;

public interface IBaseId
{
    long Id { get; set; }
}

public interface INotes
{
    string Notes { get; set; }
}

public interface IName
{
    string Name { get; set; }
}

public interface IOwnerId
{
    long OwnerId { get; set; }
}

public interface IProjectId
{
    long ProjectId { get; set; }
}

public interface IPagedList<T>
{
    /// <summary>
    /// Counts from 1, as in PageRequest.
    /// </summary>
    int PageIndex { get; }

    int PageSize { get; }

    int TotalCount { get; }

    /// <summary>
    /// Holds only the current page's rows, while TotalCount counts every row of the query.
    /// </summary>
    IEnumerable<T> Items { get; }
}

public class PagedList<T> : IPagedList<T>
{
    public int PageIndex { get; set; }

    public int PageSize { get; set; }

    public int TotalCount { get; set; }

    public IEnumerable<T> Items { get; set; }
}

public class ValueText<T>
{
    public T Value { get; set; }

    public string Text { get; set; }
}

public class ValueText<T1, T2>
{
    public T1 Value { get; set; }

    public T2 Text { get; set; }
}

public class KeyValue<TKey, TValue>
{
    public TKey Key { get; set; }

    public TValue Value { get; set; }
}
