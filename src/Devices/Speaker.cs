/*
 * Plays sound signals and switches the audio mix between a connected and a disconnected state. A
 * sound signal moves to the connected snapshot, lowers the background music and asks the number
 * sound controller to play the clip. A disconnect signal restores the disconnected snapshot and
 * full music volume, and analog signals are ignored.
 */
using UnityEngine;
using UnityEngine.Audio;
using UniRx;

namespace Devices
{
    public class Speaker : MonoBehaviour, Transmission.Linkable
    {
        public AudioMixerSnapshot connectedSnapshot;
        public AudioMixerSnapshot disconnectedSnapshot;
        public Socket Connected;
        IObserver<Transmission.Signal> reciever;

        #region Linkable
        /// <summary>
        /// The speaker only receives signals and has no sender.
        /// </summary>
        public IObservable<Transmission.Signal> SignalSender => null;
        public IObserver<Transmission.Signal> SignalReciever => reciever;
        #endregion

        public bool CanAttachTo(Transmission.Linkable other)
        {
            return true;
        }

        void Awake()
        {
            reciever = Observer.Create<Transmission.Signal>(OnSpeakerSignalChange,(e)=> 
            {
                Debug.LogError("errß");
            });
        }

        void Start()
        {
            // Puts the mixer in the disconnected state at start, which relies on the background
            // music controller instance already existing.
            OnSpeakerSignalChange(new Transmission.DisconnectSignal() );
            if (Connected != null)
            {
                Transmission.Link.Attach(this, Connected);
            }
        }

        void OnSpeakerSignalChange(Transmission.Signal signal)
        {
            if (signal is Transmission.SoundSignal)
            {
                var soundSignal = signal as Transmission.SoundSignal;
                // Both snapshot changes blend over 1 second.
                connectedSnapshot.TransitionTo(1f);
                Sound.BGMusicController.Instance.bgSource.volume = 0.1f;
                Sound.NumberSoundController.Instance.PlayIfNotBusy(soundSignal.AudioClip, soundSignal.female);
            }
            else if (signal is Transmission.AnalogSignal)
            {
            }
            else if(signal is Transmission.DisconnectSignal)
            {
                disconnectedSnapshot.TransitionTo(1f);
                Sound.BGMusicController.Instance.bgSource.volume = 1f;
            }
        }
    }
}
