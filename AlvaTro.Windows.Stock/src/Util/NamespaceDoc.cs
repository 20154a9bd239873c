/*
 * An empty placeholder class in the Util namespace.
 */
namespace AlvaTro.Windows.Stock.Util
{
    class NamespaceDoc
    {
    }
}
