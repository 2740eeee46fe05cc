using System.Collections;

namespace Habanero.Faces.Base
{
    /// <summary>
    /// Lists the selected items/objects in a list box
    /// </summary>
    public interface IListBoxSelectedObjectCollection : IEnumerable
    {
        /// <summary>
        /// The collection will add a row with this object at the end of the display list
        /// </summary>
        /// <param name="item">The object to add</param>
        void Add(object item);
    }
}
