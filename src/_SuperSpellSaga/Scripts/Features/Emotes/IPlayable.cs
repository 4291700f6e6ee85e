using UnityUtilities.Communication.Signals.api;

namespace _SuperSpellSaga.Scripts.Features.Emotes
{
    /// <summary>
    /// Something that plays until it is stopped or finishes, and signals when it has finished.
    /// </summary>
    public interface IPlayable
    {
        ISignal OnPlayingFinishedSignal { get; }

        bool IsPlaying { get; }

        void Play();

        void Stop();
    }
}
