namespace Solridex.FootPedals
{
    /// <summary>
    /// The three pedal functions, learned in this order by DeviceManager.ConfigureDevice.
    /// </summary>
    public enum FootPedalButton
    {
        Play,
        Rewind,
        FastForward
    }
}
