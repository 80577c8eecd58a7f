/*
 * Writes the branch id to a ten-year cookie; a null id writes a value CookieCurrentBranch reads as
 * no branch.
 */
namespace gardenor.abp.aspnetcore.multibranch;

public static class MultiBranchCookieHelper
{
    public static void SetBranchCookie(HttpContext context, Guid? branchId, string key)
    {
        context.Response.Cookies.Append(key, branchId.ToString(),
            new CookieOptions { Expires = DateTimeOffset.UtcNow.AddYears(10) });
    }
}
