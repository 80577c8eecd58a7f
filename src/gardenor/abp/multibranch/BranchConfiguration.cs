/*
 * Describes one branch: its id, name and whether it is active.
 */
namespace gardenor.abp.multibranch;

public class BranchConfiguration
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public bool IsActive { get; set; }
}
