/*
 * Builds a physical cable as a chain of hinged segments between two jacks and turns the jacks'
 * plug state into a signal link. Start builds the chain first and then listens to connect and
 * disconnect events on both jacks. When both jacks sit in sockets, the sockets are linked; when
 * either is unplugged, the link is detached and the segments get angular drag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Devices
{
    public class Cable : MonoBehaviour
    {
        [SerializeField] GameObject CableSegment;
        LinkedList<HingeJoint2D> segments;
        public Jack Port1;
        public Jack Port2;

        Transmission.Link EstablishedLink;

        /// <summary>
        /// Target length of one segment in world units; a smaller value gives more segments for the
        /// same distance.
        /// </summary>
        float LINK_SEGMENT_LENGTH = 0.40f;

        // Use this for initialization
        void Start()
        {
            // The chain must exist before the handlers are registered, because the disconnect
            // branch walks the segments list.
            CreateLink();
            Port1.JACK_CONNECTED += UpdateConnectedState;
            Port2.JACK_CONNECTED += UpdateConnectedState;
            Port1.JACK_DISCONNECTED += UpdateConnectedState;
            Port2.JACK_DISCONNECTED += UpdateConnectedState;
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Runs on every connect or disconnect of either jack. A link is made only when both jacks
        /// report a socket. Otherwise any existing link is detached and cleared, and each segment's
        /// angular drag is set to 1.
        /// </summary>
        public void UpdateConnectedState()
        {
            if (Port1.Connected != null && Port2.Connected != null)
            {
                EstablishedLink = Transmission.Link.Attach(Port1.Connected, Port2.Connected);
            }
            else
            {
                Debug.Log("Update Disconnected");
                if (EstablishedLink != null)
                {
                    Debug.Log("Detatch");
                    EstablishedLink.Detach();
                    EstablishedLink = null;
                }
                for (var current = segments.First; current != null; current = current.Next)
                {
                    current.Value.GetComponent<Rigidbody2D>().angularDrag = 1;
                }
            }
        }

        public void CreateLink()
        {
            segments = new LinkedList<HingeJoint2D>();
            var start = Port2.transform.position - Port1.transform.position;
            // Adds 2 to the rounded-down count so even touching jacks get a chain. A distance of
            // 2.0 gives 2.0 / 0.40 = 5, plus 2 = 7 segments, each offset by one seventh of the
            // span.
            int StepCount = (int)(start.magnitude / LINK_SEGMENT_LENGTH) + 2;
            HingeJoint2D prevSeg = null;
            Vector3 Increment = start / StepCount;

            for (int i = 0; i < StepCount; i++)
            {
                // Segments are placed at Port1 + Increment * i for i from 0 to StepCount - 1, so
                // the last segment lands one increment short of Port2.
                GameObject instance = Instantiate(CableSegment, Port1.transform.position + (Increment * i), Quaternion.identity);
                var seg = instance.GetComponent<HingeJoint2D>();
                segments.AddLast(seg);
                if (prevSeg == null)
                {
                    // The first segment hinges to Port1's rigidbody with fixed anchors, since
                    // automatic anchor setup is turned off.
                    seg.connectedBody = Port1.GetComponent<Rigidbody2D>();
                    seg.autoConfigureConnectedAnchor = false;
                    seg.anchor = new Vector2(-0.2f, 0f);
                    seg.connectedAnchor = new Vector2(0f, -0.2f);
                }
                else
                {
                    seg.connectedBody = prevSeg.GetComponent<Rigidbody2D>();
                }
                prevSeg = seg;

                if (i == StepCount - 1)
                {
                    // After the last segment is placed, a new hinge is added to Port2 itself and
                    // connected to that segment, closing the chain at both ends.
                    var jackFixJoint = Port2.gameObject.AddComponent<HingeJoint2D>();
                    jackFixJoint.connectedBody = prevSeg.GetComponent<Rigidbody2D>();
                    jackFixJoint.autoConfigureConnectedAnchor = false;
                    jackFixJoint.anchor = new Vector2(0f, -0.2f);
                    jackFixJoint.connectedAnchor = new Vector2(0.2f, 0f);
                }

            }
        }
    }
}
