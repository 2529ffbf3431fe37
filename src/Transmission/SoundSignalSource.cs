/*
 * A send-only port. PlaySound wraps a clip in a SoundSignal and pushes it to whatever subscribes
 * through SignalSender, while the receiver discards every incoming signal. It agrees to attach
 * only to Devices.Socket objects, though the other side must also agree before Attach links them.
 */
using UnityEngine;
using UniRx;

namespace Transmission
{
    public class SoundSignalSource : Linkable
    {
        Subject<SoundSignal> stream = new Subject<SoundSignal>();
        IObserver<Signal> nullObserver = Observer.Create<Signal>( _ => { } );

        public IObservable<Signal> SignalSender
        {
            get
            {
                return stream.Cast<SoundSignal, Signal>();
            }
        }

        public IObserver<Signal> SignalReciever
        {
            get
            {
                return nullObserver;
            }
        }

        public void PlaySound(AudioClip clip)
        {
            SoundSignal sound = new SoundSignal();
            sound.AudioClip = clip;
            // The signal's number stays 0 and its female flag stays false. With nothing attached,
            // the sound reaches no one.
            stream.OnNext(sound);
        }

        public bool CanAttachTo(Linkable other)
        {
            if (other is Devices.Socket)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
