/*
 * Page model behind a modal that lets the signed-in user change branch. On GET it looks up the
 * current branch in the branch store and lists the user's allowed branches from the client proxy,
 * marking the current one selected. On POST a non-empty choice must exist, be active and be
 * allowed. Then it writes branch and user cookies and publishes the change through the proxy. It
 * ends by signing out and issuing an authentication challenge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using gardenor.abp.aspnetcore.mvc.ui.multibranch.localization;
using gardenor.abp.aspnetcore.multibranch;
using gardenor.abp.multibranch;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Options;
using Volo.Abp;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Volo.Abp.EventBus.Distributed;

namespace pages.abp.multibranch;

public class BranchSwitchModalModel : AbpPageModel
{
    private GardenorBranchUserClientProxy GardenorBranchUserAppService;
    private IDistributedEventBus DistributedEventBus;

    [BindProperty]
    public Guid BranchId { get; set; }
    
    /// <summary>
    /// Only set during GET, and stays Guid.Empty when no branch is current or the store does not
    /// find it.
    /// </summary>
    private Guid CurrentBranchId { get; set; }
    
    protected AspNetCoreMultiBranchOptions Options { get; }
    
    private ICurrentBranch CurrentBranch { get; set; }
    
    protected IBranchStore BranchStore { get; }

    public List<SelectListItem> BranchSelectList { get; set; } = new List<SelectListItem>();

    public BranchSwitchModalModel(
        IBranchStore branchStore,
        IOptions<AspNetCoreMultiBranchOptions> options,
        ICurrentBranch currentBranch,
        GardenorBranchUserClientProxy gardenorBranchUserAppService,
        IDistributedEventBus distributedEventBus)
    {
        BranchStore = branchStore;
        Options = options.Value;
        LocalizationResourceType = typeof(UiMultiBranchResource);
        CurrentBranch = currentBranch;
        GardenorBranchUserAppService = gardenorBranchUserAppService;
        DistributedEventBus = distributedEventBus;
    }

    public virtual async Task OnGetAsync()
    {
        if (CurrentBranch.IsAvailable)
        {
            var branchConfiguration = await BranchStore.FindAsync(CurrentBranch.GetId()).ConfigureAwait(false);
            CurrentBranchId = branchConfiguration?.Id ?? Guid.Empty;
        }

        // Seeds the bound property so the form posts back the current branch unless the user picks
        // another.
        BranchId = CurrentBranchId;

        var allowedBranches = await GardenorBranchUserAppService.GetCurrentUserAllowedBranchesAsync().ConfigureAwait(false);

        // Each allowed entry's key is the branch id and its value the display text; an entry keyed
        // by id X with text "Main" becomes an item showing "Main" with value X as a string.
        BranchSelectList = allowedBranches.Select(branch => 
            new SelectListItem(branch.Value, branch.Key.ToString()) {Selected = branch.Key == CurrentBranchId})
            .ToList();
    }

    public virtual async Task OnPostAsync()
    {
        // An empty id skips every check and is written to the cookie as it is.
        if (BranchId != Guid.Empty)
        {
            var branch = await BranchStore.FindAsync(BranchId).ConfigureAwait(false);
            if (branch == null)
            {
                throw new UserFriendlyException(L["GivenBranchIsNotExist"], logLevel: Microsoft.Extensions.Logging.LogLevel.Warning);
            }

            if (!branch.IsActive)
            {
                throw new UserFriendlyException(L["GivenBranchIsNotAvailable"], logLevel: Microsoft.Extensions.Logging.LogLevel.Warning);
            }

            var allowedBranches = await GardenorBranchUserAppService.GetCurrentUserAllowedBranchesAsync().ConfigureAwait(false);
            // A null result counts as no allowed branches, so any non-empty choice is rejected.
            if (allowedBranches == null || !allowedBranches.Any(allowed => allowed.Key == BranchId))
            {
                throw new UserFriendlyException(L["GivenBranchIsNotAvailable"], logLevel: Microsoft.Extensions.Logging.LogLevel.Warning);
            }
        }

        // The cookie name comes from the configured branch key option.
        MultiBranchCookieHelper.SetBranchCookie(HttpContext, BranchId, Options.BranchKey);
        MultiBranchCookieHelper.SetBranchCookie(HttpContext, CurrentUser.Id, "UserId");

        // The proxy receives the new branch id, including Guid.Empty, after both cookies are set.
        await GardenorBranchUserAppService.PublishBranchChangedeventAsync(BranchId).ConfigureAwait(false);

        // Signing out and then challenging ends the current authentication session and starts the
        // default challenge scheme for a fresh sign-in.
        await HttpContext.SignOutAsync().ConfigureAwait(false);
        await HttpContext.ChallengeAsync().ConfigureAwait(false);
    }
}
