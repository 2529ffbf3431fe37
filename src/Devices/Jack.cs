/*
 * Makes a cable plug that the mouse can drag and drop into a socket. While dragged, the body is
 * kinematic and follows the cursor. On release, the first overlapping collider with a Socket
 * component is plugged on both sides, and JACK_CONNECTED fires. Pressing on a plugged jack unplugs
 * both sides and fires JACK_DISCONNECTED.
 */
using UnityEngine;

namespace Devices
{
    public class Jack : MonoBehaviour
    {
        public Socket Connected;
        bool followMouse = false;
        Camera cameraReference;
        Rigidbody2D rigidbodyRef;

        /// <summary>
        /// The filter and result buffer are static, so they are shared by every jack, and an
        /// overlap check sees at most 10 colliders.
        /// </summary>
        static ContactFilter2D filter = new ContactFilter2D() { useDepth = false, useTriggers = true };
        static readonly Collider2D[] resultArray = new Collider2D[10];

        public SpriteRenderer renderer;
        public Sprite plugged;
        public Sprite unplugged;

        public event System.Action JACK_CONNECTED;
        public event System.Action JACK_DISCONNECTED;

        // Use this for initialization
        void Start()
        {
            cameraReference = Camera.main;
            rigidbodyRef = GetComponent<Rigidbody2D>();
            renderer = GetComponent<SpriteRenderer>();
        }


        /// <summary>
        /// Clears the socket's side before the jack's own, and the jack's Disconnect raises the
        /// event.
        /// </summary>
        void OnMouseDown()
        {
            if (Connected != null)
            {
                Connected.Disconnect();
                Disconnect();
            }
        }

        public void Disconnect()
        {
            Connected = null;
            if (JACK_DISCONNECTED != null)
            {
                JACK_DISCONNECTED();
            }
        }

        void OnMouseDrag()
        {
            rigidbodyRef.bodyType = RigidbodyType2D.Kinematic;
            Vector3 mPos = Input.mousePosition;
            // Uses the negated camera z as the depth so the point lands on the z = 0 plane; a
            // camera at z = -10 uses a depth of 10.
            transform.position = cameraReference.ScreenToWorldPoint(new Vector3(mPos.x, mPos.y, -cameraReference.transform.position.z));
        }

        /// <summary>
        /// If several sockets overlap, only the first one found is used. Without a socket, the jack
        /// turns dynamic, shows the unplugged sprite and returns to full scale. When plugged, it is
        /// frozen, straightened and drawn at half scale.
        /// </summary>
        void OnMouseUp()
        {

            int num = rigidbodyRef.OverlapCollider(filter, resultArray);
            for (int i = 0; i < num; i++)
            {
                var socket = resultArray[i].GetComponent<Socket>();
                if (socket != null)
                {
                    socket.ConnectTo(this);
                    ConnectTo(socket);
                    if (JACK_CONNECTED != null)
                    {
                        JACK_CONNECTED();
                    }
                    break;
                }
            }

            if (Connected == null)
            {
                rigidbodyRef.bodyType = RigidbodyType2D.Dynamic;
                renderer.sprite = unplugged;
                transform.localScale = Vector3.one;
            }
            else
            {
                rigidbodyRef.bodyType = RigidbodyType2D.Kinematic;
                rigidbodyRef.velocity = Vector2.zero;
                renderer.sprite = plugged;
                transform.localEulerAngles = Vector3.zero;
                transform.localScale = Vector3.one/2;
            }
        }

        /// <summary>
        /// Replacing an existing socket first clears that socket's own reference.
        /// </summary>
        public void ConnectTo(Socket socket)
        {
            if (Connected != null)
            {
                Connected.Disconnect();
            }

            Connected = socket;
        }
    }
}
