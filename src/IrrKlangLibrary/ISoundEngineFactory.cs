using IrrKlang;

namespace IrrKlangLibrary
{
    /// <summary>
    /// Makes the sound engine that SoundPlayerCore plays through.
    /// </summary>
    internal static class ISoundEngineFactory
    {
        public static ISoundEngine CreateEngine()
        {
            return new ISoundEngine();
        }
    }
}
