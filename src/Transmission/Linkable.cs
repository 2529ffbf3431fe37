/*
 * The contract for anything a Link can join: a signal output, a signal input, and a check on
 * whether the other end is acceptable.
 */
using UniRx;
using UnityEngine;

namespace Transmission
{
    public interface Linkable
    {
        IObservable<Signal> SignalSender { get; }
        IObserver<Signal> SignalReciever { get; }

        bool CanAttachTo(Linkable other);
    }
}
