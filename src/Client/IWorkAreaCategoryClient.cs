/*
 * Covers links between a work area and a business category for remote callers; each
 * SetWorkAreaCategoryRequest pairs a WAId with an int Category.
 */
using RenneVik.Client;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;

namespace RenneVik.Earthwork.Client;

/// <summary>
/// 作业面关联业务类型访问客户端类
/// </summary>
[Description("作业面关联业务类型访问客户端类")]
public interface IWorkAreaCategoryClient : ISetClient<SetWorkAreaCategoryRequest>, ITransient
{
    [DisplayName("获取作业面关联业务类型分页列表")]
    Task<IPagedList<WorkAreaCategoryItemResponse>> PageAsync(PageWorkAreaCategoryRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// ListWorkAreaCategoryRequest declares no properties, so the request itself adds no filter;
    /// PageWorkAreaCategoryRequest likewise adds nothing to PageRequest.
    /// </summary>
    [DisplayName("获取作业面关联业务类型列表")]
    Task<IEnumerable<WorkAreaCategoryItemResponse>> GetListAsync(ListWorkAreaCategoryRequest request, CancellationToken cancellationToken = default);

    [DisplayName("获取单条作业面关联业务类型对象实例")]
    Task<WorkAreaCategoryResponse> GetAsync(KeyWorkAreaCategoryRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetWorkAreaCategoryRequest> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Deletion is addressed by the Id in KeyWorkAreaCategoryRequest, which is marked Required.
    /// </summary>
    [DisplayName("删除作业面关联业务类型")]
    Task<bool> DeleteAsync(KeyWorkAreaCategoryRequest request, CancellationToken cancellationToken = default);
}
