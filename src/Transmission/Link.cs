/*
 * Joins two Linkable ports both ways by subscribing each port's sender to the other port's
 * receiver. It keeps both subscriptions so Detach can undo them. Attach is the only way to build a
 * Link. It returns null for a self-link or when either side refuses.
 */
using System;
using UniRx;
using UnityEngine;

namespace Transmission
{
    public class Link
    {
        public Linkable Port1;
        public Linkable Port2;

        IDisposable disp1, disp2;

        private Link()
        {
        }

        public void Detach()
        {
            if (disp1 != null)
            {
                disp1.Dispose();
                // disp1 carries Port1's signals to Port2, so Port2 is the side told of the
                // disconnect.
                Port2.SignalReciever.OnNext(new DisconnectSignal());
            }
            if (disp2 != null)
            {
                disp2.Dispose();
                Port1.SignalReciever.OnNext(new DisconnectSignal());
            }       
        }

        public static Link Attach(Linkable p1, Linkable p2)
        {
            // A self-link is rejected with an error log before either port is asked whether it
            // accepts the other.
            if (p1 == p2 && p1 != null)
            {
                UnityEngine.Debug.LogError("Cannot attach to self");
                return null;
            }
            if (p1.CanAttachTo(p2) && p2.CanAttachTo(p1))
            {
                UnityEngine.Debug.Log("Attach: " + p1 + " " + p2);
                // Either subscription may be null when a side has no sender or receiver, and
                // Detach then skips that direction.
                IDisposable d1 = Passthrough(p1.SignalSender, p2.SignalReciever);
                IDisposable d2 = Passthrough(p2.SignalSender, p1.SignalReciever);
           
                return new Link() { Port1 = p1, Port2 = p2, disp1 = d1, disp2 = d2 };
            }

            return null;
        }

        static IDisposable Passthrough(IObservable<Signal> observable, IObserver<Signal> observer)
        {
            if (observer == null || observable == null) return null;       

            return observable.Subscribe(observer);
        }

    }
}
