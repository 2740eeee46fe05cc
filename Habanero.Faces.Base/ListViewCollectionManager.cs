using Habanero.Base;
using Habanero.Faces.Base;


namespace Habanero.Faces.Base
{
    /// <summary>
    /// Handles the collections for data bound ListViews in the UI.
    /// </summary>
    public class ListViewCollectionManager
    {}
}
