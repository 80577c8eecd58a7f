// Stand-in for the remote Gardenor branch service: branches and users come from the configuration.
namespace gardenor.abp.multibranch;

public class RemoteBranchStore(IConfiguration configuration) : IBranchStore
{
    public Task<BranchConfiguration> FindAsync(Guid id) => Task.FromResult(configuration.GetSection("Branches").Get<List<BranchConfiguration>>()?.Find(branch => branch.Id == id));
}

public class GardenorBranchUserClientProxy(IConfiguration configuration, IBranchStore branchStore, IHttpContextAccessor accessor, ILogger<GardenorBranchUserClientProxy> logger)
{
    public async Task<Dictionary<Guid, string>> GetCurrentUserAllowedBranchesAsync() =>
        (await Task.WhenAll(configuration.GetSection($"Users:{accessor.HttpContext.User.Identity.Name}:Branches").Get<Guid[]>()?.Select(branchStore.FindAsync) ?? []))
        .OfType<BranchConfiguration>().ToDictionary(branch => branch.Id, branch => branch.Name);

    public async Task PublishBranchChangedeventAsync(Guid branchId) => logger.LogInformation("Branch changed: {BranchId}", branchId);
}
