/*
 * Looks up one branch configuration by its id, asynchronously.
 */
namespace gardenor.abp.multibranch;

public interface IBranchStore
{
    Task<BranchConfiguration> FindAsync(Guid id);
}
