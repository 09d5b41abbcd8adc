/*
 * Stores window position, size and maximized state, all nullable so unset values read as null.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities {

    public interface IWindowState {
        double? Left { get; set; }
        double? Top { get; set; }
        double? Height { get; set; }
        double? Width { get; set; }
        bool? IsMaximized { get; set; }
    }
}
