using System.ComponentModel;

using DotNetCore.CAP;

using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Request;
using RenneVik.Service;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// 区域统计服务接口
/// </summary>
[Description("区域统计服务接口")]
public interface IWorkAreaStatsService : IService
{
    /// <summary>
    /// 获取指定作业区域的统计信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取指定作业区域的统计信息")]
    Task<WorkAreaSumStatResponse> GetWorkAreaStatAsync(DateFilterRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 刷新指定日期的区域统计数据
    /// </summary>
    /// <param name="date"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> RefreshAsync(DateTime date, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取区域统计分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取区域统计分页列表")]
    Task<IPagedList<WorkAreaStatsItemResponse>> PageAsync(PageWorkAreaStatsRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取区域统计列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取区域统计列表")]
    Task<IEnumerable<WorkAreaStatsItemResponse>> GetListAsync(ListWorkAreaStatsRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条区域统计对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取单条区域统计对象实例")]
    Task<WorkAreaStatsResponse> GetAsync(KeyWorkAreaStatsRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置区域统计
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("设置区域统计")]
    Task<bool> SetAsync(SetWorkAreaStatsRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步区域统计
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("同步区域统计")]
    Task<bool> SyncAsync(SyncRequest<SetWorkAreaStatsRequest> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除区域统计
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("删除区域统计")]
    Task<bool> DeleteAsync(KeyWorkAreaStatsRequest request, CancellationToken cancellationToken = default);
}
