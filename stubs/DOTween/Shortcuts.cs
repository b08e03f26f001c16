// DOTween's shortcut methods on Unity objects (DOMove, DOScale, DORotate, DOKill...), built on DOTween.To.
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public static class ShortcutExtensions
    {
        static T On<T>(T tween, object target) where T : Tween { tween.target = target; return tween; }

        static Tweener Fade(Object target, DOGetter<float> getter, DOSetter<float> setter, float end, float duration)
        {
            return On(DOTween.To(getter, setter, end, duration), target);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Fade(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static Tweener DOFade(this UnityEngine.UI.Graphic target, float endValue, float duration)
        {
            return Fade(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return Fade(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return Fade(target, () => target.volume, v => target.volume = v, endValue, duration);
        }

        public static Tweener DOIntensity(this Light target, float endValue, float duration)
        {
            return Fade(target, () => target.intensity, i => target.intensity = i, endValue, duration);
        }

        static Tweener Vector(Component target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration)
        {
            return On(DOTween.To(getter, setter, end, duration), target);
        }

        static Tweener Axis(Component target, DOGetter<float> getter, DOSetter<float> setter, float end, float duration)
        {
            return On(DOTween.To(getter, setter, end, duration), target);
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return Vector(t, () => t.position, v => t.position = v, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return Axis(t, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return Axis(t, () => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return Axis(t, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), endValue, duration);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return Vector(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return Axis(t, () => t.localScale.y, y => t.localScale = new Vector3(t.localScale.x, y, t.localScale.z), endValue, duration);
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return t.DOLocalRotate(endValue, duration, mode);
        }

        // euler angles are tweened; Fast turns the short way round (a relative turn keeps its angle), the Add modes turn by the given angles
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Tweener tween = Vector(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration);
            if (mode == RotateMode.Fast) ((Tweener<Vector3>)tween).nearest = (from, to) => new Vector3(Near(from.x, to.x), Near(from.y, to.y), Near(from.z, to.z));
            return mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd ? tween.SetRelative() : tween;
        }

        static float Near(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return from + d;
        }

        public static int DOKill(this Object target, bool complete = false) { return DOTween.Kill(target, complete); }

        public static int DOComplete(this Object target, bool withCallbacks = false) { return DOTween.Kill(target, true); }

        // the path starts where the object is (unless that is its first waypoint) and runs through the waypoints (Catmull-Rom or straight lines)
        public static PathTweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var tween = new PathTweener(t, path, duration, pathType == PathType.CatmullRom);
            DOTween.active.Add(tween);
            return On(tween, t);
        }
    }
}
