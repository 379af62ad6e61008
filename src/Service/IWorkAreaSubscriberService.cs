using System.ComponentModel;

using DotNetCore.CAP;

using Furion.DependencyInjection;

using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Request;

namespace RenneVik.Earthwork.Service
{
    /// <summary>
    /// 作业面管理订阅服务接口
    /// </summary>
    [Description("作业面管理订阅服务接口")]
    public interface IWorkAreaSubscriberService : ISingleton, ICapSubscribe
    {
        /// <summary>
        /// 设置作业面管理
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="cancellationToken">异步取消标记</param>
        /// <returns></returns>
        Task SetAsync(SetWorkAreaRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// 同步作业面管理
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="cancellationToken">异步取消标记</param>
        /// <returns></returns>
        Task SyncAsync(SyncRequest<SetWorkAreaRequest> request, CancellationToken cancellationToken = default);

        /// <summary>
        /// 删除作业面管理
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="cancellationToken">异步取消标记</param>
        /// <returns></returns>
        Task DeleteAsync(KeyWorkAreaRequest request, CancellationToken cancellationToken = default);
    }
}
