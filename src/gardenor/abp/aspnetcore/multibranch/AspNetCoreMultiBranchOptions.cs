/*
 * Holds the cookie name under which the branch id is read.
 */
namespace gardenor.abp.aspnetcore.multibranch;

public class AspNetCoreMultiBranchOptions
{
    public string BranchKey { get; set; } = "__branch";
}
