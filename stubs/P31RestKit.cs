// Stands in for the P31RestKit plug-in (outside code): two scripts import its namespace but use
// none of its types, so only the namespace is declared.
namespace P31RestKit
{
}
