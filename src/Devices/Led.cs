/*
 * Shows an analog signal as LED brightness by setting the sprite's alpha. Awake sets up the
 * receiver, and Start blanks the LED before linking to the Connected socket.
 */
using UnityEngine;
using UniRx;

namespace Devices
{
    public class Led : MonoBehaviour, Transmission.Linkable
    {
        public Socket Connected;
        SpriteRenderer renderer;
        IObservable<Transmission.Signal> nullSender;
        IObserver<Transmission.Signal> reciever;

        #region Linkable
        public IObservable<Transmission.Signal> SignalSender => nullSender;
        public IObserver<Transmission.Signal> SignalReciever => reciever;
        #endregion

        public bool CanAttachTo(Transmission.Linkable other)
        {
            return true;
        }

        /// <summary>
        /// The receiver must exist in Awake, before any Start links to it. Errors on the stream are
        /// only logged.
        /// </summary>
        void Awake()
        {
            renderer = GetComponent<SpriteRenderer>();
            reciever = Observer.Create<Transmission.Signal>(OnLedSignalChange,(e)=> 
            {
                Debug.LogError("errß");
            });
        }

        void Start()
        {
            // A null signal matches no type check, so this sets alpha to 0 at start.
            OnLedSignalChange(null);
            if (Connected != null)
            {
                Transmission.Link.Attach(this, Connected);
            }
        }

        void OnLedSignalChange(Transmission.Signal signal)
        {
            if (signal is Transmission.AnalogSignal )
            {
                // The value is clamped into the alpha range, so 0.4 gives 0.4, 1.7 gives 1 and
                // -0.3 gives 0. Any non-analog signal turns the LED fully transparent.
                renderer.color = new Color(1f, 1f, 1f, Mathf.Clamp((signal as Transmission.AnalogSignal).Value, 0f, 1f));
            }
            else
            {
                renderer.color = new Color(1f, 1f, 1f, 0f);
            }
        }
    }
}
