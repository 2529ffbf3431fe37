/*
 * A numbers station that, once started, registers itself in the radio's static slot for its
 * location, builds its location data, and then broadcasts forever. The coroutine waits until the
 * location holds a message and turns it into numbers. Each number is split into single digits,
 * with a pause marker after each number and an end marker after the message. It pushes one
 * SoundSignal per digit, plus the end beep, through a subject that SignalSender exposes to links.
 * Incoming DigitalSignals arrive through SignalReciever and go to the RecievedDigital handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Sound;
using Transmission;
using UniRx;

namespace Transmission
{
    public class NumbersStation : UnityEngine.MonoBehaviour, Transmission.Linkable
    {
        public CLocation.ELocation CurrentLocation;
        public CLocation LocationData;
        public event Action<string> RecievedDigital;

        public bool female;

        private int currentMessageIndex = 0;

        Subject<SoundSignal> stream = new Subject<SoundSignal>();

        // Use this for initialization
        void Start()
        {
          // Each location gets a fixed number, from 10 to 80, and a codex type. Berlin, Havana and
          // Moscow also set the female voice flag. An unlisted location registers nothing and
          // leaves LocationData as it was.
          switch (CurrentLocation)
            {
                case (CLocation.ELocation.eLOC_ANKARA):
                    {
                        Devices.HamRadio.Ankara = this;                   
                        LocationData = new CLocation(CurrentLocation, 10, CCodex.ECodexType.eCODI_DELTA, CLocation.ELocationState.eLOCS_AVAILABLE);
                        break;
                    }
                case (CLocation.ELocation.eLOC_ATHENS):
                    {
                        LocationData = new CLocation(CurrentLocation, 20, CCodex.ECodexType.eCODI_ALPHA, CLocation.ELocationState.eLOCS_AVAILABLE);
                        Devices.HamRadio.Athens = this;
                        break;
                    }
                case (CLocation.ELocation.eLOC_BERLIN):
                    {
                        LocationData = new CLocation(CurrentLocation, 30, CCodex.ECodexType.eCODI_ANNA, CLocation.ELocationState.eLOCS_AVAILABLE);
                        Devices.HamRadio.Berlin = this;
                        female = true;
                        break;
                    }
                case (CLocation.ELocation.eLOC_HAVANA):
                    {
                        LocationData = new CLocation(CurrentLocation, 40, CCodex.ECodexType.eCODI_DMITRY, CLocation.ELocationState.eLOCS_AVAILABLE);
                        Devices.HamRadio.Havana = this;
                        female = true;
                        break;
                    }
                case (CLocation.ELocation.eLOC_LONDON):
                    {
                        LocationData = new CLocation(CurrentLocation, 50, CCodex.ECodexType.eCODI_CHARLIE, CLocation.ELocationState.eLOCS_AVAILABLE);
                        Devices.HamRadio.London = this;
                        break;
                    }
                case (CLocation.ELocation.eLOC_MOSCOW):
                    {
                        LocationData = new CLocation(CurrentLocation, 60, CCodex.ECodexType.eCODI_VASILI, CLocation.ELocationState.eLOCS_AVAILABLE);
                        Devices.HamRadio.Moscow = this;
                        female = true;
                        break;
                    }
                case (CLocation.ELocation.eLOC_PARIS):
                    {
                        LocationData = new CLocation(CurrentLocation, 70, CCodex.ECodexType.eCODI_BORIS, CLocation.ELocationState.eLOCS_AVAILABLE);
                        Devices.HamRadio.Paris = this;
                        break;
                    }
                case (CLocation.ELocation.eLOC_WASHINGTON):
                    {
                        LocationData = new CLocation(CurrentLocation, 80, CCodex.ECodexType.eCODI_BRAVO, CLocation.ELocationState.eLOCS_AVAILABLE);
                        Devices.HamRadio.Washington = this;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // The coroutine starts after the switch, so LocationData is built before its first
            // read.
            StartCoroutine(StationProcess());           
        }

        IEnumerator StationProcess()
        {           
            // The wait objects are made once and reused. The loop waits 0.8 s per digit and
            // between polls, and 0.4 s between numbers.
            WaitForSeconds waitSeconds = new WaitForSeconds(0.8f);
            WaitForSeconds waitSecondsSilence = new WaitForSeconds(0.4f);

            // Waiting one frame lets other objects' Start run first, so a message set there on
            // this frame is seen on the first read.
            yield return null;
            while (true)
            {
                CMessage locMsg;
                do
                {
                    // Polls every 0.8 s until the location holds a message. A message is fetched
                    // again after each full broadcast.
                    locMsg = LocationData.GetMessage();

                    if (locMsg == null)
                    {
                        yield return waitSeconds;
                    }
                } while (locMsg == null);
          
                int[] temp = locMsg.GetMessageAsNumbers();

                List<int> messageList = new List<int>();
                // For example, the numbers [12, 7] become 1, 2, -1, 7, -1, -2: the digits of each
                // number, -1 after each number, and -2 at the end.
                for (int i = 0; i < temp.Length; i++)
                {
                    string value = temp[i].ToString();
                    for (int j = 0; j < value.Length; j++)
                    {
                        // Each character of the number's decimal text is parsed as its own digit.
                        messageList.Add(Convert.ToInt32("" + value[j]));
                    }
                    messageList.Add(-1);
                }
                messageList.Add(-2);

                int[] message = messageList.ToArray();

                currentMessageIndex = 0;
                do
                {
                    int num = message[currentMessageIndex];

                    // -1 gives silence only, and no signal is sent for it.
                    if (num == -1)
                        yield return waitSecondsSilence;
                    else if (num == -2)
                    {
                        AudioClip audioClip;

                        // Waits frame by frame until a clip named beep is registered. The end beep
                        // carries -2 and no female flag, and 3.2 s of quiet follows it.
                        while (!AudioClipRegistry.Instance.codeToAudioClips.TryGetValue("beep", out audioClip) )
                        {
                            yield return null;
                        }
                        stream.OnNext(new SoundSignal { AudioClip = audioClip, number = num });
                        yield return waitSeconds;
                        yield return waitSeconds;
                        yield return waitSeconds;
                        yield return waitSeconds;
                    }
                    else
                    {
                        AudioClip audioClip;

                        // The clip code is the digit's text, so 7 looks up the clip named 7. A
                        // missing clip is retried every 0.8 s, which holds the broadcast at that
                        // digit.
                        while (!AudioClipRegistry.Instance.codeToAudioClips.TryGetValue("" + num, out audioClip))
                        {
                            yield return waitSeconds;
                        }

                        // Every current subscriber to SignalSender gets this signal. With none
                        // attached it is lost, because a Subject keeps no history.
                        stream.OnNext(new SoundSignal { AudioClip = audioClip, number = num, female = female });

                        yield return waitSeconds;
                    }

                    // When the index reaches the array length this message ends, and the outer
                    // loop fetches a message again.
                    currentMessageIndex += 1;
                } while (currentMessageIndex != message.Length);
            }

        }

        void RecieveSignalFromOutside(Signal signal)
        {
            // Only DigitalSignal is acted on; any other signal arriving here is dropped.
            DigitalSignal numPacket = signal as DigitalSignal;
            if (numPacket != null)
            {
                if(RecievedDigital != null) RecievedDigital(numPacket.Value);
                UnityEngine.Debug.Log("Station Recieved Digital Msg: " + numPacket.Value);
            }
        }

        #region Linkable

        public IObservable<Signal> SignalSender {
            get
            {                          
                // Each read makes a new cast view over the same subject, so every link sees the
                // same broadcast.
                return stream.Cast<SoundSignal, Signal>();
            }
        }

        public IObserver<Signal> SignalReciever
        {
            get
            {
                // Each read makes a new observer, but all of them forward to the same handler, so
                // any number of links can feed this station.
                return Observer.Create<Signal>(RecieveSignalFromOutside);
            }
        }

        public bool CanAttachTo(Linkable other)
        {
            // Accepts any partner, leaving the decision to the other side's CanAttachTo.
            return true;
        }


        #endregion Linkable

    }
}
