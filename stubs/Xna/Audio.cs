// Stand-in for XNA Game Studio 3.1: Microsoft.Xna.Framework.Audio (AudioEngine, SoundBank, WaveBank,
// Cue, AudioStopOptions). A plain stand-in for the XACT audio device: XACT banks can't be built
// here, so it reads no file and makes no sound. A Cue keeps its state through Play, Pause, Resume
// and Stop the way XACT reports it: a paused cue is still playing, and a stopped one is neither.

namespace Microsoft.Xna.Framework.Audio
{
    public enum AudioStopOptions { AsAuthored, Immediate }

    public class AudioEngine
    {
        public AudioEngine(string settingsFile) { }

        public void Update() { }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename) { }
    }

    public class SoundBank
    {
        public SoundBank(AudioEngine audioEngine, string filename) { }

        public Cue GetCue(string name) { return new Cue(); }

        public void PlayCue(string name) { GetCue(name).Play(); }
    }

    public class Cue
    {
        internal Cue() { }

        public bool IsPlaying { get; private set; }
        public bool IsPaused { get; private set; }

        public void Play() { IsPlaying = true; }

        public void Pause() { IsPaused = IsPlaying; }

        public void Resume() { IsPaused = false; }

        public void Stop(AudioStopOptions options)
        {
            IsPlaying = false;
            IsPaused = false;
        }
    }
}
