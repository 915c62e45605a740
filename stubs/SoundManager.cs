// Stand-in for the sound-manager asset: it keeps which music connection plays, and a level load
// stops the music unless it was told to ignore loads. Nothing is heard.

public static class SoundManager
{
	public static string playing;
	public static bool ignoreLevelLoad;

	public static void PlayConnection(string connection) => playing = connection;
	public static void StopMusic() => playing = null;
	public static void Next() { }
	public static void SetIgnoreLevelLoad(bool ignore) => ignoreLevelLoad = ignore;

	internal static void LevelLoaded() { if (!ignoreLevelLoad) playing = null; }
	internal static void Reset() { playing = null; ignoreLevelLoad = false; }
}
