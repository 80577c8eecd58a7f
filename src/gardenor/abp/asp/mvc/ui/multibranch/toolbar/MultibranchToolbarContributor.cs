/*
 * Adds the branch switcher component to the main toolbar only; every other toolbar passes through
 * unchanged.
 */
using Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared.Toolbars;

namespace gardenor.abp.asp.mvc.ui.multibranch.toolbar;

public class MultibranchToolbarContributor : IToolbarContributor
{
    public Task ConfigureToolbarAsync(IToolbarConfigurationContext context)
    {
        if (context.Toolbar.Name == StandardToolbars.Main)
        {
            context.Toolbar.Items.Add(new ToolbarItem(typeof(BranchSwitchViewComponent)));
        }

        return Task.CompletedTask;
    }
}
