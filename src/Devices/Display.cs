/*
 * Shows incoming signals as text on a UI Text component. Awake creates the receiver and caches the
 * Text before Start clears the display with a disconnect signal. Start then links to the
 * configured socket, if there is one.
 */
using UnityEngine;
using UniRx;
using UnityEngine.UI;

namespace Devices
{
    public class Display : MonoBehaviour, Transmission.Linkable
    {
        public Socket Source;
        Text Text;
        IObservable<Transmission.Signal> nullSender;
        IObserver<Transmission.Signal> reciever;

        #region Linkable
        public IObservable<Transmission.Signal> SignalSender => nullSender;
        public IObserver<Transmission.Signal> SignalReciever => reciever;
        #endregion

        public void Awake()
        {
            reciever = Observer.Create<Transmission.Signal>(DisplayChanged);
            Text = GetComponent<Text>();
        }

        // Use this for initialization
        void Start()
        {
            // Blanks the text at start, before any link exists; this needs the Text that Awake
            // cached.
            DisplayChanged(new Transmission.DisconnectSignal());
            if (Source != null)
            {
                Transmission.Link.Attach(this, Source);
            }
        }

        public bool CanAttachTo(Transmission.Linkable other)
        {
            return true;
        }

        /// <summary>
        /// Analog values are shown with at most one decimal, so 3.14 shows "3.1" and 2.0 shows "2".
        /// A disconnect signal clears the text, and any other signal type shows "X".
        /// </summary>
        void DisplayChanged(Transmission.Signal signal)
        {
            if (signal is Transmission.AnalogSignal)
            {
                Text.text = string.Format("{0:0.#}", (signal as Transmission.AnalogSignal).Value);
                return;
            }
            else if (signal is Transmission.DisconnectSignal)
            {
                Text.text = string.Empty;
                return;
            }
            Text.text = "X";

        }
    }
}
