/*
 * Renders the branch switcher by returning one fixed Razor view path, with no model.
 */
using Microsoft.AspNetCore.Mvc;

namespace gardenor.abp.asp.mvc.ui.multibranch.toolbar;

public class BranchSwitchViewComponent : ViewComponent
{
    public IViewComponentResult Invoke()
    {
        return View("/gardenor/abp/asp/mvc/ui/multibranch/toolbar/Default.cshtml");
    }
}
