// Stand-in for the TouchScript plug-in's gestures: components with the events and values the scripts
// read. There is no touch screen here: the host or a test raises a gesture as the screen would
// (Press, Release, Tap, Transform, Flick).
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class GestureStateChangeEventArgs : EventArgs
    {
        public Gesture.GestureState State { get; private set; }
        public Gesture.GestureState PreviousState { get; private set; }

        public GestureStateChangeEventArgs(Gesture.GestureState state, Gesture.GestureState previousState)
        {
            State = state;
            PreviousState = previousState;
        }
    }

    public abstract class Gesture : MonoBehaviour
    {
        public enum GestureState { Idle, Possible, Began, Changed, Ended, Cancelled, Failed }

        public GestureState State { get; private set; }
        public Vector2 NormalizedScreenPosition { get; protected set; }
        public Vector2 PreviousNormalizedScreenPosition { get; protected set; }

        public event EventHandler<GestureStateChangeEventArgs> StateChanged;

        // a gesture the screen recognised, at a point in 0..1 screen coordinates
        protected void Recognise(Vector2 normalizedPosition)
        {
            if (!isActiveAndEnabled) return;
            PreviousNormalizedScreenPosition = NormalizedScreenPosition;
            NormalizedScreenPosition = normalizedPosition;
            GestureState previous = State;
            State = GestureState.Ended;
            StateChanged?.Invoke(this, new GestureStateChangeEventArgs(State, previous));
            OnRecognized();
            State = GestureState.Idle;
        }

        protected virtual void OnRecognized() { }
    }

    public class PressGesture : Gesture
    {
        public void Press(Vector2 normalizedPosition = default(Vector2)) { Recognise(normalizedPosition); }
    }

    public class ReleaseGesture : Gesture
    {
        public void Release(Vector2 normalizedPosition = default(Vector2)) { Recognise(normalizedPosition); }
    }

    public class TapGesture : Gesture
    {
        public event EventHandler<EventArgs> Tapped;

        public void Tap(Vector2 normalizedPosition = default(Vector2)) { Recognise(normalizedPosition); }

        protected override void OnRecognized() { Tapped?.Invoke(this, EventArgs.Empty); }
    }

    public class FlickGesture : Gesture
    {
        public Vector2 ScreenFlickVector { get; private set; }
        public float ScreenFlickTime { get; private set; }

        public void Flick(Vector2 screenVector, float seconds)
        {
            ScreenFlickVector = screenVector;
            ScreenFlickTime = seconds;
            Recognise(NormalizedScreenPosition);
        }
    }

    public class TransformGesture : Gesture
    {
        public Vector3 DeltaPosition { get; private set; }
        bool dragging;

        public event EventHandler<EventArgs> Transformed;
        public event EventHandler<EventArgs> TransformCompleted;

        // one step of a drag: the finger is now at the given point (a drag starts where it is first seen)
        public void Drag(Vector2 normalizedPosition, Vector3 delta)
        {
            if (!isActiveAndEnabled) return;
            PreviousNormalizedScreenPosition = dragging ? NormalizedScreenPosition : normalizedPosition;
            NormalizedScreenPosition = normalizedPosition;
            DeltaPosition = delta;
            dragging = true;
            Transformed?.Invoke(this, EventArgs.Empty);
        }

        public void EndDrag()
        {
            dragging = false;
            if (isActiveAndEnabled) TransformCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}
