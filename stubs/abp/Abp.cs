// Stand-in for the ABP Framework (Volo.Abp.*): only the members that this module calls.
using System.Reflection;
using System.Security.Claims;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Options;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.VirtualFileSystem;

namespace Volo.Abp
{
    public class UserFriendlyException(string message, LogLevel logLevel) : Exception(message) { public LogLevel LogLevel => logLevel; }
}

namespace Volo.Abp.EventBus.Distributed
{
    /// <summary>
    /// This stub declares no members, unlike ABP's IDistributedEventBus, which declares methods to
    /// publish events and subscribe to them.
    /// </summary>
    public interface IDistributedEventBus { }
    public class LocalDistributedEventBus : IDistributedEventBus { }
}

namespace Volo.Abp.Modularity
{
    public class DependsOnAttribute(params Type[] dependedTypes) : Attribute { public Type[] DependedTypes => dependedTypes; }
    public record ServiceConfigurationContext(IServiceCollection Services);

    public abstract class AbpModule
    {
        public ServiceConfigurationContext Context { get; set; }
        public virtual void PreConfigureServices(ServiceConfigurationContext context) { }
        public virtual void ConfigureServices(ServiceConfigurationContext context) { }
        protected void PreConfigure<T>(Action<T> action) => Context.Services.AddSingleton(action);
        protected void Configure<T>(Action<T> action) where T : class => Context.Services.Configure(action);
    }

    public static class AbpModuleExtensions
    {
        public static void AddApplication<TModule>(this IServiceCollection services) where TModule : AbpModule
        {
            var modules = WithDependencies(typeof(TModule)).Distinct().Select(type => (AbpModule)Activator.CreateInstance(type)).ToList();
            var context = new ServiceConfigurationContext(services);
            modules.ForEach(module => { module.Context = context; module.PreConfigureServices(context); });
            var mvcBuilder = services.AddRazorPages();
            services.Select(service => service.ImplementationInstance).OfType<Action<IMvcBuilder>>().ToList().ForEach(action => action(mvcBuilder));
            modules.ForEach(module => module.ConfigureServices(context));
        }

        static IEnumerable<Type> WithDependencies(Type type) =>
            type.GetCustomAttributes<DependsOnAttribute>().SelectMany(dependsOn => dependsOn.DependedTypes).SelectMany(WithDependencies).Append(type);

        public static void AddApplicationPartIfNotExists(this IMvcBuilder mvcBuilder, Assembly assembly)
        {
            if (!mvcBuilder.PartManager.ApplicationParts.Any(part => part.Name == assembly.GetName().Name)) mvcBuilder.AddApplicationPart(assembly);
        }
    }
}

namespace Volo.Abp.VirtualFileSystem
{
    public class AbpVirtualFileSystemOptions { public VirtualFileSetList FileSets { get; } = new(); }
    public class VirtualFileSetList : List<IFileProvider> { public void AddEmbedded<T>() => Add(new EmbeddedFileProvider(typeof(T).Assembly)); }
}

namespace Volo.Abp.Localization
{
    public class LocalizationResourceNameAttribute(string name) : Attribute { public string Name => name; }
    public class AbpLocalizationOptions { public LocalizationResourceDictionary Resources { get; } = new(); }
    public class LocalizationResourceDictionary : Dictionary<Type, LocalizationResource> { public LocalizationResource Add<T>(string cultureName) => this[typeof(T)] = new(cultureName); }
    public class LocalizationResource(string cultureName) : List<string> { public void AddVirtualJson(string path) => Add($"{path}/{cultureName}.json"); }
}

namespace Volo.Abp.AspNetCore.Mvc.Localization
{
    /// <summary>
    /// This stub ignores both arguments, unlike ABP, which records the assemblies so their data
    /// annotations are localized from the given resource.
    /// </summary>
    public class AbpMvcDataAnnotationsLocalizationOptions { public void AddAssemblyResource(Type resourceType, params Assembly[] assemblies) { } }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Bundling
{
    public class AbpBundlingOptions { public BundleConfigurationCollection ScriptBundles { get; } = new(); }
    public class BundleConfigurationCollection : Dictionary<string, BundleConfiguration> { public void Configure(string name, Action<BundleConfiguration> action) => action(TryGetValue(name, out var bundle) ? bundle : this[name] = new()); }
    public class BundleConfiguration : List<string> { public void AddFiles(params string[] files) => AddRange(files); }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared
{
    public class AbpAspNetCoreMvcUiThemeSharedModule : AbpModule { public override void ConfigureServices(ServiceConfigurationContext context) => context.Services.AddSingleton<IDistributedEventBus, LocalDistributedEventBus>(); }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared.Bundling
{
    public static class StandardBundles { public static class Scripts { public const string Global = "Global"; } }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared.Toolbars
{
    public static class StandardToolbars { public const string Main = "Main"; }
    public class AbpToolbarOptions { public List<IToolbarContributor> Contributors { get; } = new(); }
    public interface IToolbarContributor { Task ConfigureToolbarAsync(IToolbarConfigurationContext context); }
    public interface IToolbarConfigurationContext { Toolbar Toolbar { get; } }
    public record ToolbarItem(Type ComponentType);
    public record Toolbar(string Name) : IToolbarConfigurationContext { public List<ToolbarItem> Items { get; } = new(); Toolbar IToolbarConfigurationContext.Toolbar => this; }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.RazorPages
{
    public abstract class AbpPageModel : PageModel
    {
        public Type LocalizationResourceType { get; set; }
        /// <summary>
        /// This stub's user carries only an id from the NameIdentifier claim, unlike ABP's
        /// ICurrentUser, which also exposes name, roles and other claims.
        /// </summary>
        public CurrentUser CurrentUser => new(Guid.TryParse(User.FindFirstValue(ClaimTypes.NameIdentifier), out var id) ? id : null);

        /// <summary>
        /// This stub reads only the culture passed to Resources.Add, and a missing key throws
        /// KeyNotFoundException, unlike ABP's IStringLocalizer, which uses the current UI culture
        /// and returns the key itself.
        /// </summary>
        public Dictionary<string, string> L => Options<AbpLocalizationOptions>().Resources[LocalizationResourceType].SelectMany(path =>
            JsonNode.Parse(Options<AbpVirtualFileSystemOptions>().FileSets.Select(fileSet => fileSet.GetFileInfo(path)).First(file => file.Exists).CreateReadStream())
                ["texts"].Deserialize<Dictionary<string, string>>()).ToDictionary();

        T Options<T>() where T : class => HttpContext.RequestServices.GetRequiredService<IOptions<T>>().Value;
    }

    public record CurrentUser(Guid? Id);
}
