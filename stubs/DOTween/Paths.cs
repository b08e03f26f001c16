// DOTween's path tweens: a transform follows waypoints, optionally looking along the way.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    [Flags]
    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }

    public class PathTweener : Tweener
    {
        readonly Transform target;
        readonly Vector3[] waypoints;
        readonly bool curved;
        Vector3[] points;
        internal bool closed, lookAhead;
        internal AxisConstraint lockRotation;

        internal PathTweener(Transform target, Vector3[] waypoints, float duration, bool curved)
        {
            this.target = target;
            this.waypoints = waypoints;
            this.duration = duration;
            this.curved = curved;
        }

        internal override void Startup()
        {
            int first = waypoints.Length > 0 && waypoints[0] == target.position ? 0 : 1; // the current position, where it is not the first waypoint
            int n = waypoints.Length + first + (closed ? 1 : 0);
            points = new Vector3[n];
            points[0] = target.position;
            Array.Copy(waypoints, 0, points, first, waypoints.Length);
            if (closed) points[n - 1] = points[0];
        }

        internal Vector3 PointAt(float t)
        {
            int segments = points.Length - 1;
            float f = Mathf.Clamp01(t) * segments;
            int i = Math.Min((int)f, segments - 1);
            float u = f - i;
            Vector3 p1 = points[i], p2 = points[i + 1];
            if (!curved) return Vector3.LerpUnclamped(p1, p2, u);
            Vector3 p0 = i > 0 ? points[i - 1] : p1, p3 = i + 2 < points.Length ? points[i + 2] : p2;
            return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
        }

        internal override void Apply(float t, int loop)
        {
            Vector3 p = PointAt(t);
            if (lookAhead)
            {
                Vector3 ahead = PointAt(Math.Min(t + 0.01f, 1f)) - p;
                if (ahead.sqrMagnitude > 1e-8f)
                {
                    Vector3 e = Quaternion.LookRotation(ahead).eulerAngles, old = target.eulerAngles;
                    target.eulerAngles = new Vector3((lockRotation & AxisConstraint.X) != 0 ? old.x : e.x,
                        (lockRotation & AxisConstraint.Y) != 0 ? old.y : e.y, (lockRotation & AxisConstraint.Z) != 0 ? old.z : e.z);
                }
            }
            target.position = p;
        }
    }

    public static class PathSettingsExtensions
    {
        public static PathTweener SetLookAt(this PathTweener t, float lookAhead) { t.lookAhead = true; return t; }

        public static PathTweener SetOptions(this PathTweener t, bool closePath, AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            t.closed = closePath;
            t.lockRotation = lockRotation;
            return t;
        }
    }
}
