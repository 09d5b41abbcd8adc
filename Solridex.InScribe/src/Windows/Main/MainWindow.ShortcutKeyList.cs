using System;
using System.Linq;
using System.Reflection;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Shortcuts;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// What the shortcut key list's commands (MainWindow.AutosaveShortcutWindowAndSessionActivation) do to its settings: the sections
    /// expanded or collapsed together, the favourites cleared, the text size stepped within the
    /// list's bounds and the filter cleared.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// One step of the text size, in points.
        /// </summary>
        private const double SHORTCUT_TEXT_SIZE_STEP = 1;

        private static void SetAllShortcutGroupsExpanded(ShortcutKeyListViewModel shortcutKeyList, ShortcutSettingsViewModel settings, bool isExpanded)
        {
            settings.NavigationSectionExpanded = isExpanded;
            settings.EditingSectionExpanded = isExpanded;
            settings.FormattingSectionExpanded = isExpanded;
            settings.PlaybackSectionExpanded = isExpanded;
            settings.AdditionalOptionsSectionExpanded = isExpanded;
            settings.JumpSectionExpanded = isExpanded;
        }

        /// <summary>
        /// Every shortcut's favourite mark (its "...Selected" setting, as the list binds it) is
        /// cleared.
        /// </summary>
        private static void ResetShortcutFavorites(ShortcutKeyListViewModel shortcutKeyList, ShortcutSettingsViewModel settings)
        {
            var favorites = typeof(ShortcutSettingsViewModel)
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(i => i.Name.EndsWith("Selected", StringComparison.Ordinal) && i.PropertyType == typeof(bool?) && i.CanWrite);
            foreach (PropertyInfo favorite in favorites)
            {
                favorite.SetValue(settings, (bool?)false);
            }
        }

        /// <summary>
        /// One step smaller, not below the smallest size; from no size, from the default.
        /// </summary>
        private static void DecreaseShortcutTextSize(ShortcutKeyListViewModel shortcutKeyList, ShortcutSettingsViewModel settings, double? textSize)
        {
            settings.FontSize = Math.Max(ShortcutFactory.MIN_FONT_SIZE, (textSize ?? ShortcutFactory.DEFAULT_FONT_SIZE) - SHORTCUT_TEXT_SIZE_STEP);
        }

        /// <summary>
        /// One step larger, not above the largest size; from no size, from the default.
        /// </summary>
        private static void IncreaseShortcutTextSize(ShortcutKeyListViewModel shortcutKeyList, ShortcutSettingsViewModel settings, double? textSize)
        {
            settings.FontSize = Math.Min(ShortcutFactory.MAX_FONT_SIZE, (textSize ?? ShortcutFactory.DEFAULT_FONT_SIZE) + SHORTCUT_TEXT_SIZE_STEP);
        }

        private static void ResetShortcutTextSize(ShortcutKeyListViewModel shortcutKeyList, ShortcutSettingsViewModel settings)
        {
            settings.FontSize = ShortcutFactory.DEFAULT_FONT_SIZE;
        }

        private static void ClearShortcutFilter(ShortcutKeyListViewModel shortcutKeyList)
        {
            shortcutKeyList.Filter = null;
        }
    }
}
