/*
 * Registers the multi-branch MVC UI as an ABP module on top of the shared theme and the core
 * multi-branch module. Pre-configuration routes data-annotation messages to the module's
 * localization resource and adds this assembly as an MVC application part. Configuration then
 * serves the assembly's embedded files, loads localization JSON from them with English as default
 * culture, bundles the branch-switch script globally and adds a toolbar contributor.
 */
using gardenor.abp.aspnetcore.mvc.ui.multibranch.localization;
using gardenor.abp.aspnetcore.multibranch;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AspNetCore.Mvc.Localization;
using Volo.Abp.AspNetCore.Mvc.UI.Bundling;
using Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared;
using Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared.Bundling;
using Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared.Toolbars;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.VirtualFileSystem;

namespace gardenor.abp.asp.mvc.ui.multibranch;

[DependsOn(
    typeof(AbpAspNetCoreMvcUiThemeSharedModule),
    typeof(AspNetCoreMultiBranchModule)
)]
public class AspNetCoreMvcUiMultiBranchModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        PreConfigure<AbpMvcDataAnnotationsLocalizationOptions>(options =>
        {
            options.AddAssemblyResource(
                typeof(UiMultiBranchResource),
                typeof(AspNetCoreMvcUiMultiBranchModule).Assembly
            );
        });

        // Adding the assembly as an application part lets MVC discover the Razor pages and
        // controllers compiled into it, such as the branch switch modal.
        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            mvcBuilder.AddApplicationPartIfNotExists(typeof(AspNetCoreMvcUiMultiBranchModule).Assembly);
        });
    }
    
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            // The localization JSON path and the bundled script below are read through the virtual
            // file system, which this embedded set supplies from the assembly.
            options.FileSets.AddEmbedded<AspNetCoreMvcUiMultiBranchModule>();
        });

        Configure<AbpLocalizationOptions>(options =>
        {
            options.Resources
                .Add<UiMultiBranchResource>("en")
                .AddVirtualJson("/gardenor/abp/aspnetcore/mvc/ui/multibranch/localization");
        });
        
        Configure<AbpBundlingOptions>(options =>
        {
            // The global script bundle is included on every page that renders standard bundles, so
            // the branch-switch script is always loaded.
            options.ScriptBundles.Configure(
                StandardBundles.Scripts.Global,
                bundle => { bundle.AddFiles("/pages/abp/multibranch/branch-switch.js"); });
        });
        
        Configure<AbpToolbarOptions>(options =>
        {
            options.Contributors.Add(new toolbar.MultibranchToolbarContributor());
        });
    }
}
