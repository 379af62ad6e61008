using System.ComponentModel;

using DotNetCore.CAP;

using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Enums;
using RenneVik.Request;
using RenneVik.Service;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// 作业面关联业务类型服务接口
/// </summary>
[Description("作业面关联业务类型服务接口")]
public interface IWorkAreaCategoryService : IService
{
    /// <summary>
    /// 新增作业面关联业务类型信息
    /// </summary>
    /// <param name="wAId">作业面ID</param>
    /// <param name="Categorys">作业面类别</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("新增作业面关联业务类型信息")]
    Task<bool> SetAsync(long wAId, IEnumerable<WorkAreaCategory> Categorys, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取作业面关联业务类型分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取作业面关联业务类型分页列表")]
    Task<IPagedList<WorkAreaCategoryItemResponse>> PageAsync(PageWorkAreaCategoryRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取作业面关联业务类型列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取作业面关联业务类型列表")]
    Task<IEnumerable<WorkAreaCategoryItemResponse>> GetListAsync(ListWorkAreaCategoryRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条作业面关联业务类型对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取单条作业面关联业务类型对象实例")]
    Task<WorkAreaCategoryResponse> GetAsync(KeyWorkAreaCategoryRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置作业面关联业务类型
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("设置作业面关联业务类型")]
    Task<bool> SetAsync(SetWorkAreaCategoryRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步作业面关联业务类型
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("同步作业面关联业务类型")]
    Task<bool> SyncAsync(SyncRequest<SetWorkAreaCategoryRequest> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除作业面关联业务类型
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("删除作业面关联业务类型")]
    Task<bool> DeleteAsync(KeyWorkAreaCategoryRequest request, CancellationToken cancellationToken = default);
}
