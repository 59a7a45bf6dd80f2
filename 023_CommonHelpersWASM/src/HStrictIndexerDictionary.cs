/*
 * Extends HSimpleDictionary so that the indexer getter throws HElementNotFoundException for a
 * missing key instead of returning default, after it passes the key and the looked-up value to an
 * optional verificator delegate. GetItemValueNotVerify does the same lookup and throw without
 * calling the verificator, and writes go unchanged to the base indexer.
 */
using static CommonHelpers.WASM.DebugTools;

namespace CommonHelpers.WASM {
    public class HStrictIndexerDictionary<TKey, TValue>: HSimpleDictionary<TKey, TValue> {

        /// <summary>
        /// Read and written under the lock, so swapping it cannot interleave with an indexer read
        /// that is running it.
        /// </summary>
        public HGetDictionaryItemVerificator<TKey, TValue> GetItemVerificator {
            get {
                return Access(delegate () {
                    return _getItemVerificator;
                });
            }
            set {
                Access(delegate () {
                    _getItemVerificator = value;
                });
            }
        }      

        /// <summary>
        /// The verificator runs under the lock with the looked-up value (default when the key is
        /// missing), so it may throw before the not-found error.
        /// </summary>
        public override TValue this[TKey key] {
            get {
                return Access(delegate () {
                    TValue retValue;
                    // TryGetValue locks the same object again, which the re-entrant lock allows.
                    bool found = TryGetValue(key, out retValue);
                    if(_getItemVerificator != null) {
                        _getItemVerificator(key, retValue);
                    }

                    if(!found) {
                        throw HElementNotFoundExceptionCreator.Create("Nema elementa {0}", key);
                    }

                    return retValue;
                });
            }
            set {
                // Adds or overwrites through the base setter; the verificator is not run on
                // writes.
                base[key] = value;
            }
        }

        public HStrictIndexerDictionary() {
        }

        public HStrictIndexerDictionary(bool canBeMadeStrictReadonly) {            
        }

        [HOptionalResult]
        public TValue GetItemValueNotVerify(TKey key) {
            return Access(delegate () {                

                TValue retValue;
                if(!TryGetValue(key, out retValue)) {
                    throw HElementNotFoundExceptionCreator.Create("Nema elementa {0}", key);
                }

                return retValue;
            });
        }

        #region Ostala šifra
        HGetDictionaryItemVerificator<TKey, TValue> _getItemVerificator;

        #endregion
    }
}
