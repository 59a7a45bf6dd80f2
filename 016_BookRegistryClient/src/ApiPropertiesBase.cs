/*
 * Abstract base for API data objects, exposing two fixed static flags for derived types: has_data
 * returns false and no_data returns true.
 */
namespace BookRegistry.Client
{
    using  System.Linq.Expressions;
    using  System.Text.Json;
    using  System.Text.Json.Serialization;
    using  CommonHelpers.WASM;

    public abstract class ApiPropertiesBase : HPropertyNNBase
    {   public static bool      has_data
                                => false;

        public static bool      no_data
                                => true;
    }
}
