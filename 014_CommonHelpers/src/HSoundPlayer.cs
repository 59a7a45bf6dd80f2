/*
 * Each overload asks PlayStreamHelper for a player for either a stream or an entry-module-relative
 * file path, passing null for the other, and invokes the result at once with the synchronous flag.
 * Stream overloads drop the result, while file overloads return it. Overloads without an
 * ignoreMute parameter pass true, so they play regardless of mute. SyncPlay overloads pass true
 * for synchronous, and the others pass false unless told otherwise.
 */
namespace CommonHelpers
{
    public static partial class HSoundPlayer
    {
        public static void PlayStream([HOptional] Stream? stream) { PlayStreamHelper(stream, null!, true)(false); }
        public static void PlayStream([HOptional] Stream? stream, bool ignoreMute) { PlayStreamHelper(stream, null!, ignoreMute)(false); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PlayStream([HOptional] Stream? stream, bool ignoreMute, bool synchronously) { PlayStreamHelper(stream, null!, ignoreMute)(synchronously); }

        public static bool PlayFile([HOptional] string? entryModuleRelativeLocation) { return PlayStreamHelper(null, entryModuleRelativeLocation, true)(false); }
        public static bool PlayFile([HOptional] string? entryModuleRelativeLocation, bool ignoreMute) { return PlayStreamHelper(null, entryModuleRelativeLocation, ignoreMute)(false); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PlayFile([HOptional] string? entryModuleRelativeLocation, bool ignoreMute, bool synchronously) { return PlayStreamHelper(null, entryModuleRelativeLocation, ignoreMute)(synchronously); }

        public static void SyncPlayStream([HOptional] Stream? stream) { PlayStreamHelper(stream, null!, true)(true); }
        public static void SyncPlayStream([HOptional] Stream? stream, bool ignoreMute) { PlayStreamHelper(stream, null!, ignoreMute)(true); }

        public static bool SyncPlayFile([HOptional] string? entryModuleRelativeLocation) { return PlayStreamHelper(null, entryModuleRelativeLocation, true)(true); }
        public static bool SyncPlayFile([HOptional] string? entryModuleRelativeLocation, bool ignoreMute) { return PlayStreamHelper(null, entryModuleRelativeLocation, ignoreMute)(true); }
    }
}
