/*
 * A signal with no data, sent to a port's receiver when a Link is detached.
 */
using UnityEngine;
using UniRx;

namespace Transmission
{
    public class DisconnectSignal : Signal
    {

        public DisconnectSignal()
        {
        }
    }
}
