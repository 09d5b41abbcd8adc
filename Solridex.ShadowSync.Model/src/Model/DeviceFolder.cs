namespace Solridex.ShadowSync.Model
{
	/// <summary>
	/// Named by the serializer's interface list; no caller reads or sets a member of it yet.
	/// </summary>
	public class DeviceFolder
	{
	}
}
