// Namespaces of the maker's framework that scripts import but take no type from; they must exist
// for those using directives to compile.
namespace pririto.common
{
}

namespace pririto.extensions
{
}
