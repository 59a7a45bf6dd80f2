/*
 * Defines three sound tokens, and its static constructor installs a callback that plays a beep
 * sequence for each of them.
 */
using CommonHelpers;

namespace ConsoleCalculator {
internal static class Sounds {

	public static readonly HSound Startup,
								  Exit,
								  Back;

	static Sounds() {
		Startup = new();
		Exit = new();
		Back = new();

		// Returning false for any other sound leaves that sound unhandled by this callback.
		HSound.PlaySoundCallback = delegate(HSound sound, bool synch) {
			if(sound == Startup)
				Play(synch, 0.5, 1, 1, 1, 2, 1, 4, 1);
			else
			if(sound == Exit)
				Play(synch, 4, 1, 2, 1, 1, 1, 0.5, 1);
			else
			if(sound == Back)
				Play(synch, 2, 1, 1, 1);
			else return false;

			return true;	// handled
		};
	}

	private static void Play(bool synchronously, params double[] beeps) => HBeeper.Play(synchronously, beeps);

} // end of static class Sounds

} // end of namespace ConsoleCalculator
