/*
 * Tunes a radio with a knob and links it to whichever numbers station sits near the dialed
 * frequency. Each knob change updates the two digit labels and the noise controller's dial shift,
 * then checks the stations in a fixed order. A station within 2 units is linked to both the radio
 * and its nested HamRadioSender. The radio re-emits received signals on its own stream, which
 * Start links to OutSocket. The sender is linked to InSocket when it is built.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.Audio;
using Sound;

namespace Devices
{
    public class HamRadio : MonoBehaviour, Transmission.Linkable
    {
        Subject<Transmission.Signal> stream;

        [SerializeField]
        Knob FrequencyKnob;

        Transmission.Link StationLink = null;
        Transmission.Link StationInLink = null;

        /// <summary>
        /// Static station slots are shared by every radio instance; a slot left null is skipped
        /// during the frequency check.
        /// </summary>
        public static Transmission.NumbersStation Ankara;
        public static Transmission.NumbersStation Moscow;
        public static Transmission.NumbersStation Athens;
        public static Transmission.NumbersStation Berlin;
        public static Transmission.NumbersStation Havana;
        public static Transmission.NumbersStation London;
        public static Transmission.NumbersStation Washington;
        public static Transmission.NumbersStation Paris;

        HamRadioSender SenderComponent;

        [SerializeField]
        Socket OutSocket;
        [SerializeField]
        Socket InSocket;

        [SerializeField]
        Text First;
        [SerializeField]
        Text Second;

        #region Linkable
        public IObservable<Transmission.Signal> SignalSender => stream;
        /// <summary>
        /// A new observer is built on each read, and each one forwards into the same stream through
        /// PropagateIfNotVisited.
        /// </summary>
        public IObserver<Transmission.Signal> SignalReciever => Observer.Create<Transmission.Signal>(PropagateIfNotVisited);
        #endregion

        /// <summary>
        /// Re-emits a signal on the output stream only when Visit on this radio returns true.
        /// </summary>
        void PropagateIfNotVisited(Transmission.Signal sig)
        {
            if (sig.Visit(this))
            {
                stream.OnNext(sig);
            }
        }

        // Use this for initialization
        void Start()
        {
            // The stream is created before the knob subscription, because a UniRx reactive
            // property pushes its current value on subscribe, which can reach the station check at
            // once.
            stream = new Subject<Transmission.Signal>();
            FrequencyKnob.KnobPosition.Subscribe(OnFrequencyChanged);
            SenderComponent = new HamRadioSender(this);
            Debug.Log("SenderComponent:" + SenderComponent);
            if (OutSocket != null)
            {
                Transmission.Link.Attach(this, OutSocket);
            }
        }

        /// <summary>
        /// Does nothing until the noise controller instance exists, so neither the labels nor the
        /// station link update before then.
        /// </summary>
        void OnFrequencyChanged(float frequency)
        {
            if (RadioNoiseController.Instance == null)
            {
                return;
            }
            // The first label takes the ones digit and the second the rest. A frequency of 47.6
            // rounds to 48, giving "8" and "4"; a value of 100 gives "0" and "10".
            int roundedFrequency = (int)Mathf.Round(frequency);
            First.text = string.Empty + (roundedFrequency % 10);
            Second.text = string.Empty + (roundedFrequency / 10);

            RadioNoiseController.Instance.dialShift.Value = frequency;
            CheckStationConnection(frequency);
        }

        Transmission.NumbersStation GetIfFrequency(Transmission.NumbersStation station, float frequency)
        {
            if (station == null)
            {
                return null;
            }
            // A strict 2.0 window either side: with a station at 32, a dial of 30.5 matches (1.5
            // away) and 34 does not (exactly 2 away).
            if (Mathf.Abs(frequency - station.LocationData.GetFrequency()) < 2.0f)
            {
                return station;
            }
            return null;
        }

        /// <summary>
        /// Each line keeps the first match found, so when station windows overlap, the earlier one
        /// in this order wins. Staying on the same station returns early, which stops links being
        /// rebuilt on every knob tick. Moving to another station detaches both old links before
        /// attaching new ones. Moving off every station detaches both links and clears them.
        /// </summary>
        void CheckStationConnection(float frequency)
        {
            Transmission.NumbersStation selectedStation = null;
            selectedStation = selectedStation != null ? selectedStation : GetIfFrequency(Ankara, frequency);
            selectedStation = selectedStation != null ? selectedStation : GetIfFrequency(Moscow, frequency);
            selectedStation = selectedStation != null ? selectedStation : GetIfFrequency(Athens, frequency);
            selectedStation = selectedStation != null ? selectedStation : GetIfFrequency(Berlin, frequency);
            selectedStation = selectedStation != null ? selectedStation : GetIfFrequency(Havana, frequency);
            selectedStation = selectedStation != null ? selectedStation : GetIfFrequency(London, frequency);
            selectedStation = selectedStation != null ? selectedStation : GetIfFrequency(Washington, frequency);
            selectedStation = selectedStation != null ? selectedStation : GetIfFrequency(Paris, frequency);
            if (selectedStation != null)
            {
                // The comparison uses the existing link's Port1, while the station is passed as
                // the first argument to Attach.
                if (StationLink != null && StationLink.Port1 == selectedStation)
                {
                    return;
                }

                Debug.Log("Connected to station: " + selectedStation);
                if (StationLink != null)
                {
                    StationInLink.Detach();
                    StationLink.Detach();
                    StationLink = null;
                    StationInLink = null;
                }

                StationLink = Transmission.Link.Attach(selectedStation, this);
                StationInLink = Transmission.Link.Attach(selectedStation, SenderComponent);
            }
            else if (StationLink != null)
            {
                StationLink.Detach();
                StationInLink.Detach();
                StationLink = null;
                StationInLink = null;
            }
        }

        #region Linkable
        public bool CanAttachTo(Transmission.Linkable other)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// A second Linkable end for the radio with its own stream. It is linked to the parent's
        /// InSocket on construction and to the tuned station by CheckStationConnection.
        /// </summary>
        public class HamRadioSender : Transmission.Linkable
        {
            Subject<Transmission.Signal> stream;

            public HamRadioSender(HamRadio parentRadio)
            {
                stream = new Subject<Transmission.Signal>();
                // The nested class can read the parent's private InSocket field, so it must be
                // built after that field is set.
                Transmission.Link.Attach(this, parentRadio.InSocket);
            }

            #region Linkable
            public IObservable<Transmission.Signal> SignalSender => stream;
            public IObserver<Transmission.Signal> SignalReciever
            {
                get
                {
                    return Observer.Create<Transmission.Signal>(PropagateIfNotVisited);
                }
            }
            #endregion

            public bool CanAttachTo(Transmission.Linkable other)
            {
                return true;
            }

            /// <summary>
            /// Same forwarding rule as the radio's: the signal is re-emitted only when Visit on
            /// this sender returns true.
            /// </summary>
            void PropagateIfNotVisited(Transmission.Signal sig)
            {
                if (sig.Visit(this))
                {
                    stream.OnNext(sig);
                }
            }
        }
    }
}
