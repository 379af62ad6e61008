using System.ComponentModel;

using DotNetCore.CAP;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Enums;
using RenneVik.Request;
using RenneVik.Service;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// 作业面管理服务接口
/// </summary>
[Description("作业面管理服务接口")]
public interface IWorkAreaService : IService
{
    /// <summary>
    /// 设置作业面
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置作业面")]
    Task<bool> SetAsync(WorkAreaCategoryRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置作业面的禁用状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置作业面的禁用状态")]
    Task<bool> SetDisabledAsync([FromBody] KeyValuePair<long, bool> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置作业面的禁用统计状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置作业面的禁用统计状态")]
    Task<bool> SetDisabledStatAsync([FromBody] KeyValuePair<long, bool> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置作业面的删除状态
    /// </summary>
    /// <param name="id"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置作业面的删除状态")]
    Task<bool> SetDeleteAsync(long id, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取指定项目的作业区列表
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取指定项目的作业区列表")]
    Task<IEnumerable<WorkAreaCategoryCorrelationResponse>> GetItemsAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取正常的作业面列表
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取正常的作业面列表")]
    Task<IEnumerable<ValueText<long>>> GetEffectiveItems(CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取指定作业区域的统计信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取指定作业区域的统计信息")]
    Task<WorkAreaSumStatResponse> GetWorkAreaStatAsync(DateFilterRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 分页获取作业面统计
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("分页获取作业面统计")]
    Task<IPagedList<WorkAreaStatPageResponse>> GetWorkAreaPageAsync(PageWorkAreaStatsRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 作业面统计概要信息导出
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("作业面统计概要信息导出")]
    Task<FileResult> ExportWorkAreaStatSummaryAsync(PageWorkAreaStatsRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 作业面统计详细信息导出
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("作业面统计详细信息导出")]
    Task<FileResult> ExportWorkAreaStatDetailAsync(PageWorkAreaStatsRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 作业面统计详细信息导出
    /// </summary>
    /// <param name="id"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("作业面统计详细信息导出")]
    Task<bool> SyncGeoFenceAsync(long id, CancellationToken cancellationToken = default);

    /// <summary>
    /// 更新工作区域的外部关联ID（OutId）
    /// </summary>
    /// <param name="item"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("更新工作区域的外部关联ID（OutId）")]
    Task<bool> UpdateOutIdAsync(KeyValue<long, int> item, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取作业面管理分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取作业面管理分页列表")]
    Task<IPagedList<WorkAreaItemResponse>> PageAsync(PageWorkAreaRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取作业面管理列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取作业面管理列表")]
    Task<IEnumerable<WorkAreaItemResponse>> GetListAsync(ListWorkAreaRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条作业面管理对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取单条作业面管理对象实例")]
    Task<WorkAreaResponse> GetAsync(KeyWorkAreaRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置作业面管理
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("设置作业面管理")]
    Task<bool> SetAsync(SetWorkAreaRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步作业面管理
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("同步作业面管理")]
    Task<bool> SyncAsync(SyncRequest<SetWorkAreaRequest> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除作业面管理
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("删除作业面管理")]
    Task<bool> DeleteAsync(KeyWorkAreaRequest request, CancellationToken cancellationToken = default);
}
