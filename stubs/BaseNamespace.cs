// Stand-in for the base library that ListViewCollectionManager.cs imports: it only declares
// the namespace, as nothing in it is called.
namespace Habanero.Base
{
}
