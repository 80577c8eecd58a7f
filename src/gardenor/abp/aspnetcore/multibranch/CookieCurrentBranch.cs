/*
 * Reads the branch id from the request cookie named by BranchKey; no request, no cookie or an
 * unparsable value gives Guid.Empty, so IsAvailable is false.
 */
using gardenor.abp.multibranch;
using Microsoft.Extensions.Options;

namespace gardenor.abp.aspnetcore.multibranch;

public class CookieCurrentBranch : ICurrentBranch
{
    protected IHttpContextAccessor HttpContextAccessor { get; }

    protected AspNetCoreMultiBranchOptions Options { get; }

    public CookieCurrentBranch(IHttpContextAccessor httpContextAccessor, IOptions<AspNetCoreMultiBranchOptions> options)
    {
        HttpContextAccessor = httpContextAccessor;
        Options = options.Value;
    }

    public bool IsAvailable => GetId() != Guid.Empty;

    public Guid GetId()
    {
        // A cookie appended to the response during this request shows up here only on the next
        // request.
        var value = HttpContextAccessor.HttpContext?.Request.Cookies[Options.BranchKey];
        return Guid.TryParse(value, out var id) ? id : Guid.Empty;
    }
}
