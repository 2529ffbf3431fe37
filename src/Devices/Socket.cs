/*
 * Acts as a relay point in the signal graph and as the target a jack plugs into. Signals received
 * through SignalReciever are re-emitted on the socket's stream when Visit returns true. ConnectTo
 * and Disconnect track the plugged jack.
 */
using UnityEngine;
using UniRx;

namespace Devices
{
    public class Socket : MonoBehaviour, Transmission.Linkable
    {
        Subject<Transmission.Signal> stream;
        public Jack Connected;

        #region Linkable
        public IObservable<Transmission.Signal> SignalSender => stream;
        /// <summary>
        /// Builds a new forwarding observer on each read.
        /// </summary>
        public IObserver<Transmission.Signal> SignalReciever => Observer.Create<Transmission.Signal>(PropagateIfNotVisited);
        #endregion

        void PropagateIfNotVisited(Transmission.Signal sig)
        {
            if (sig.Visit(this))
            {
                stream.OnNext(sig);
            }
        }

        /// <summary>
        /// The stream is created in Awake so it exists before other components link to this socket
        /// in their Start.
        /// </summary>
        void Awake()
        {
            stream = new Subject<Transmission.Signal>();
        }

        // Use this for initialization
        void Start()
        {
            stream.Subscribe(DebugSignal);
        }

        void DebugSignal(Transmission.Signal signal)
        {
        }

        /// <summary>
        /// Plugging a new jack unplugs the old one, whose Disconnect raises JACK_DISCONNECTED.
        /// </summary>
        public void ConnectTo(Jack jack)
        {
            if (Connected != null)
            {
                Connected.Disconnect();
            }

            Connected = jack;
        }

        /// <summary>
        /// Only clears the field and does not tell the jack; Jack.OnMouseDown calls both sides
        /// itself.
        /// </summary>
        public void Disconnect()
        {
            Connected = null;
        }

        public bool CanAttachTo(Transmission.Linkable other)
        {
            return true;
        }
    }
}
