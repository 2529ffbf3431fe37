/*
 * Turns typed keyboard input into digital signals. Each frame appends the new keystrokes to a
 * cache. When a line feed or carriage return appears, the text before it is sent on the stream
 * linked to the Connected socket. Awake creates the stream before Start attaches the link.
 */
using UnityEngine;
using UniRx;

namespace Devices
{
    public class Keyboard : MonoBehaviour, Transmission.Linkable
    {
        public Socket Connected;
        Subject<Transmission.Signal> stream;
        IObserver<Transmission.Signal> reciever;

        string InputCache = string.Empty;

        #region Linkable
        public IObservable<Transmission.Signal> SignalSender => stream;
        /// <summary>
        /// Has no receiver, so it only sends signals and never takes any in.
        /// </summary>
        public IObserver<Transmission.Signal> SignalReciever => null;
        #endregion

        public bool CanAttachTo(Transmission.Linkable other)
        {
            return true;
        }

        // Use this for initialization
        void Awake()
        {
            stream = new Subject<Transmission.Signal>();
        }

        // Use this for initialization
        void Start()
        {
            if (Connected != null)
            {
                Transmission.Link.Attach(this, Connected);
            }
        }

        // Update is called once per frame
        void Update()
        {
            InputCache += Input.inputString;
            // A line feed is checked before a carriage return. The whole cache is cleared after
            // sending, so for "abc\rde" only "abc" is sent and "de" is dropped.
            if (InputCache.IndexOf('\n') != -1)
            {
                var DigitalSignal = new Transmission.DigitalSignal() { Value = InputCache.Substring(0, InputCache.IndexOf('\n')) };
                stream.OnNext(DigitalSignal);
                InputCache = string.Empty;
            }
            else if(InputCache.IndexOf('\r') != -1)
            {
                var DigitalSignal = new Transmission.DigitalSignal() { Value = InputCache.Substring(0, InputCache.IndexOf('\r')) };
                stream.OnNext(DigitalSignal);
                InputCache = string.Empty;
            }
        }
    }
}
