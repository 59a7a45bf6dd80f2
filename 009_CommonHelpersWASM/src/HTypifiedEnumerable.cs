namespace CommonHelpers.WASM
{
    using System.Collections;
    using System.Collections.Generic;


    public class HTypifiedEnumerable<T> : IEnumerable<T>
    {
        private readonly IEnumerable _Enumerable_;


        static HTypifiedEnumerable()
        {
            // Runs once, before the first instance or static use of this type.
            CommonHelpers_Core.Access();
        }

        // ############################## PUBLIC FUNCTIONS ##############################

        public HTypifiedEnumerable(IEnumerable enumerable)
        {
            // Rejects a null collection before it is kept.
            HArgChecking.VerifyNotNull(enumerable);
            _Enumerable_ = enumerable;
        }

        /// <summary>
        /// Every call returns a new enumerator over the wrapped collection, so each enumeration has
        /// its own position.
        /// </summary>
        public IEnumerator<T> GetEnumerator() => new HTypifiedEnumerator<T>(_Enumerable_.GetEnumerator());

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
