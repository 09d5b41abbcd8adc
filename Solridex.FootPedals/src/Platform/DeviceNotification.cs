namespace Solridex.FootPedals.Platform
{
    /// <summary>
    /// The WM_DEVICECHANGE message and the two events of it that DeviceManager.WndProc acts on.
    /// </summary>
    public static class DeviceNotification
    {
        public const int WM_DEVICECHANGE = 0x0219;

        public const int DBT_DEVICEARRIVAL = 0x8000;

        public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
    }
}
