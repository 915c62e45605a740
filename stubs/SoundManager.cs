// Stand-in for the sound-manager asset: it keeps which music connection plays and which of its
// tracks, and a level load stops the music unless it was told to ignore loads. Nothing is heard.

public static class SoundManager
{
	public static string playing;
	public static bool ignoreLevelLoad;
	public static int track;

	public static void PlayConnection(string connection) { playing = connection; track = 0; }
	public static void StopMusic() => playing = null;
	public static void Next() => track++;
	public static void SetIgnoreLevelLoad(bool ignore) => ignoreLevelLoad = ignore;

	internal static void LevelLoaded() { if (!ignoreLevelLoad) playing = null; }
	internal static void Reset() { playing = null; ignoreLevelLoad = false; track = 0; }
}
