// ReSharper disable once CheckNamespace
namespace CommonHelpers
{
    public static class CommonHelpers_Plus
    {
        /// <summary>
        /// Empty method; calling it only makes sure this type is referenced.
        /// </summary>
        public static void Access() { }
    }
}
