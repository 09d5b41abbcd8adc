/*
 * Converts items between a master list and a target list in both directions.
 */
namespace Solridex.InScribe {

    public interface IListItemConverter {
        object Convert(object masterListItem);
        object ConvertBack(object targetListItem);
    }
}
