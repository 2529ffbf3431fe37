/*
 * Feeds a sine wave into the Target socket as analog signals, one per frame. Start links this
 * object to the target, Update sends the next value, and any incoming signals are ignored.
 */
using UniRx;
using UnityEngine;

public class SocketValueSwapper : MonoBehaviour, Transmission.Linkable
{
    public Devices.Socket Target;
    Subject<Transmission.AnalogSignal> stream = new Subject<Transmission.AnalogSignal>();
    IObserver<Transmission.Signal> nullObserver = Observer.Create<Transmission.Signal>(_ => { });

    /// <summary>
    /// The stream is typed to analog signals and is cast so it fits the Linkable interface.
    /// </summary>
    public IObservable<Transmission.Signal> SignalSender => stream.Cast<Transmission.AnalogSignal, Transmission.Signal>();
    public IObserver<Transmission.Signal> SignalReciever => nullObserver;

    void Start()
    {
        if(Target != null)
        {
            Transmission.Link.Attach(this, Target);
        }

    }

    // Update is called once per frame
    void Update()
    {
        if(Target != null)
        {
            // Values stay between -1 and 1; at speed 1, a time of about 1.571 seconds gives 1.0.
            float sineValue = Mathf.Sin(Time.time * speed);
            stream.OnNext(new Transmission.AnalogSignal() { Value = sineValue });
        }
       
    }
    public float speed = 1f;

	public bool CanAttachTo(Transmission.Linkable other)
	{
		return true;
	}
}
