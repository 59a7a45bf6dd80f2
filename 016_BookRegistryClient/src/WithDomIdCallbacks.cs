using System.Threading.Tasks;

namespace BookRegistry.Client
{
    /// <summary>
    /// "N" - "Non-Asynchronous".
    /// </summary>
    public delegate void WithDomIdCallbackN(string domId);

    /// <summary>
    /// "A" - "Asynchronous".
    /// </summary>
    public delegate Task WithDomIdCallbackNA(string domId);
}
