/*
 * Turns mouse scrolling over a knob into a clamped reactive value and rotates the knob to match.
 * Update changes the value only while the cursor is over the knob, and every change rotates both
 * the image and this transform.
 */
using UnityEngine;
using UniRx;
using UnityEngine.UI;

namespace Devices
{
    public class Knob : MonoBehaviour
    {
        public FloatReactiveProperty KnobPosition = new FloatReactiveProperty(0f);
        public float MinKnobPosition = 0f;
        public float MaxKnobPosition = 100f;

        public float KnobTurnSpeed = 1f;

        bool MouseOver;

        public Image ImageKnob;

        // Use this for initialization
        void Start()
        {
            // A UniRx reactive property pushes its current value on subscribe, so the knob's
            // starting rotation is set here.
            KnobPosition.Subscribe(OnKnobPositionChange);
        }

        void OnMouseOver()
        {
            MouseOver = true;
        }

        void OnMouseExit()
        {
            MouseOver = false;
        }

        // Update is called once per frame
        void Update()
        {
            if (MouseOver)
            {
                float axis = Input.GetAxis("Mouse ScrollWheel");
                // Skipping a zero scroll avoids writing the property, and so notifying
                // subscribers, on every frame.
                if (!Mathf.Approximately(axis, 0f))
                {
                    // A scroll of 0.1 at speed 1 moves the value by 0.1, and the result is held
                    // between the minimum and maximum.
                    KnobPosition.Value = Mathf.Clamp(KnobPosition.Value + axis * KnobTurnSpeed, MinKnobPosition, MaxKnobPosition);
                }
            }
        }

        void OnKnobPositionChange(float position)
        {
            // Maps the range onto a half turn: with 0 to 100, a position of 50 gives 90 degrees
            // and is applied as -90 on z.
            float rotation = position / (MaxKnobPosition - MinKnobPosition) * 180;
            ImageKnob.transform.localEulerAngles = new Vector3(0f, 0f, -rotation);
            this.transform.localEulerAngles = new Vector3(0f, 0f, -rotation);
        }
    }
}
