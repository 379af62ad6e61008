/*
 * Variant of the truck receive request whose owner, project and user ids are hidden from JSON.
 */
using Newtonsoft.Json;

namespace RenneVik.Earthwork.Request;
/// <summary>
/// 设置土方车请求类
/// </summary>
[Description("设置土方车请求类")]
[DisplayName("设置土方车请求类")]
[Serializable]
public class SetDumpTruckRequest : ReceiveDumpTruckRequest
{
    /// <summary>
    /// Both attributes are needed because Newtonsoft and System.Text.Json each honour only their
    /// own JsonIgnore, so the value must be assigned in code.
    /// </summary>
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    [DisplayName("企业 Id")]
    public override long OwnerId { set; get; }

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    [DisplayName("项目 Id")]
    public override long ProjectId { set; get; }

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public override long UserId { set; get; }
}
