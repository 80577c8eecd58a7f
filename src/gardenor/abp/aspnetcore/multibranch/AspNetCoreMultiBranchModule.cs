/*
 * Registers the cookie-based current-branch reader, adding the HTTP context accessor because that
 * reader needs the current request.
 */
using gardenor.abp.multibranch;
using Volo.Abp.Modularity;

namespace gardenor.abp.aspnetcore.multibranch;

public class AspNetCoreMultiBranchModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddHttpContextAccessor();
        context.Services.AddTransient<ICurrentBranch, CookieCurrentBranch>();
    }
}
