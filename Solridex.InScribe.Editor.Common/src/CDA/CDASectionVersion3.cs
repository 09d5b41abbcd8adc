/*
 * Third CDA section version; it adds no members to version two.
 */
namespace Solridex.InScribe.Editor.Common.CDA
{
    public class CDASectionVersion3 : CDASectionVersion2
    {
    }
}
