// Stand-in for the sign-in gateway: the signed-in user is read from the request headers OwnerId,
// ProjectId and UserId (a missing one is 0). Outside a request (CAP messages, the scheduler) all are 0.
using Microsoft.AspNetCore.Http;

namespace RenneVik.Earthwork;

public class CurrentUser(IHttpContextAccessor accessor)
{
    public long OwnerId => Read(nameof(OwnerId));

    public long ProjectId => Read(nameof(ProjectId));

    public long UserId => Read(nameof(UserId));

    private long Read(string header)
        => long.TryParse(accessor.HttpContext?.Request.Headers[header].ToString(), out var value) ? value : 0;
}
