// Stand-in for Unity's ParticleSystem: its modules are views on the system (as in Unity, setting a
// module's property writes through) and hold the values the scripts set; no particles are simulated.
namespace UnityEngine
{
    public enum ParticleSystemGradientMode { Color, Gradient, TwoColors, TwoGradients, RandomColor }

    public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }

    public class ParticleSystem : Component
    {
        internal MinMaxGradient startColorValue = new MinMaxGradient(Color.white);
        internal MinMaxCurve startSizeValue = 1f, gravityModifierValue = 0f, rateOverTimeValue = 10f;
        internal float simulationSpeedValue = 1f;
        internal bool emissionEnabled = true, colorOverLifetimeEnabled;
        internal MinMaxGradient colorOverLifetimeValue = new MinMaxGradient(Color.white);

        public bool isPlaying { get; private set; }

        public void Play() { Play(true); }

        /// <summary>
        /// withChildren is ignored and only this system's isPlaying flag changes, here and in Stop.
        /// In Unity, passing true also plays or stops the child particle systems.
        /// </summary>
        public void Play(bool withChildren) { isPlaying = true; }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren) { isPlaying = false; }

        public void Clear() { Clear(true); }

        public void Clear(bool withChildren) { }

        public MainModule main { get { return new MainModule(this); } }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient startColor { get { return ps.startColorValue; } set { ps.startColorValue = value; } }
            public MinMaxCurve startSize { get { return ps.startSizeValue; } set { ps.startSizeValue = value; } }
            public MinMaxCurve gravityModifier { get { return ps.gravityModifierValue; } set { ps.gravityModifierValue = value; } }
            public float simulationSpeed { get { return ps.simulationSpeedValue; } set { ps.simulationSpeedValue = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return ps.rateOverTimeValue; } set { ps.rateOverTimeValue = value; } }
        }

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem ps;
            internal ColorOverLifetimeModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get { return ps.colorOverLifetimeEnabled; } set { ps.colorOverLifetimeEnabled = value; } }
            public MinMaxGradient color { get { return ps.colorOverLifetimeValue; } set { ps.colorOverLifetimeValue = value; } }
        }

        public struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode;
            public Color color, colorMin, colorMax;
            public Gradient gradient, gradientMin, gradientMax;

            public MinMaxGradient(Color color) : this() { mode = ParticleSystemGradientMode.Color; this.color = color; }

            public MinMaxGradient(Gradient gradient) : this() { mode = ParticleSystemGradientMode.Gradient; this.gradient = gradient; }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }

            public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient(gradient); }
        }

        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constant, constantMin, constantMax;

            public MinMaxCurve(float constant) : this() { this.constant = constant; }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
    }
}
