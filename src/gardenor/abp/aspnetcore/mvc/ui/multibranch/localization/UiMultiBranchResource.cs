/*
 * Marker type naming the "UiMultiBranch" localization resource.
 */
using Volo.Abp.Localization;

namespace gardenor.abp.aspnetcore.mvc.ui.multibranch.localization;

[LocalizationResourceName("UiMultiBranch")]
public class UiMultiBranchResource
{
}
