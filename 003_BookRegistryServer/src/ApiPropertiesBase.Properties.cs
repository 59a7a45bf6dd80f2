using System.Collections.Generic;
using System.Reflection;

namespace BookRegistry.Server
{
    public abstract partial class ApiPropertiesBase
    {
        /// <summary>
        /// The data properties that the API properties base itself holds (its public instance
        /// properties), which no_data and has_data test: it holds none, so no_data is true, as the
        /// client's copy of this class states.
        /// </summary>
        static IReadOnlyCollection<PropertyInfo> Properties =>
            typeof(ApiPropertiesBase).GetProperties(BindingFlags.Public | BindingFlags.Instance);
    }
}
