/*
 * Gives the current branch id and whether a current branch is available.
 */
namespace gardenor.abp.multibranch;

public interface ICurrentBranch
{
    bool IsAvailable { get; }

    Guid GetId();
}
