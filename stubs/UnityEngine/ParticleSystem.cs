// Stand-in for the Unity engine's ParticleSystem: its modules write through to it; nothing is emitted.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField]
        private Color startColor = Color.white;
        [SerializeField]
        private bool isEmitting = true;

        public MainModule main => new MainModule(this);

        public EmissionModule emission => new EmissionModule(this);

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) => this.system = system;

            /// <summary>
            /// Unity's main module gives a MinMaxGradient here; this stub keeps one plain Color.
            /// </summary>
            public Color startColor
            {
                get => system.startColor;
                set => system.startColor = value;
            }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) => this.system = system;

            public bool enabled
            {
                get => system.isEmitting;
                set => system.isEmitting = value;
            }
        }
    }
}
