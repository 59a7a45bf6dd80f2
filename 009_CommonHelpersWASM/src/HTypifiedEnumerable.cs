namespace CommonHelpers.WASM
{
    using System.Collections;
    using System.Collections.Generic;


    public class HTypifiedEnumerable<T> : IEnumerable<T>
    {
        private HTypifiedEnumerator<T> _Enumerator_;


        static HTypifiedEnumerable()
        {
            // Runs once, before the first instance or static use of this type.
            CommonHelpers_Core.Access();
        }

        // ############################## PUBLIC FUNCTIONS ##############################

        public HTypifiedEnumerable(IEnumerable enumerable)
        {
            // Rejects a null collection before its enumerator is taken.
            HArgChecking.VerifyNotNull(enumerable);
            _Enumerator_ = new HTypifiedEnumerator<T>(enumerable.GetEnumerator());
        }

        /// <summary>
        /// Every call returns the one enumerator made in the constructor, so all enumerations share
        /// its position.
        /// </summary>
        public IEnumerator<T> GetEnumerator() => _Enumerator_;

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
