/*
 * Empty public class in the client namespace, with no fields, methods or constructors of its own.
 */
namespace BookRegistry.Client
{
    public class _Imports
    {
    }
}
