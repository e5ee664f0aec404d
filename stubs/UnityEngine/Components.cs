// Stand-in for Unity's NavMeshAgent, Animator, ParticleSystem, MeshRenderer, Material, Canvas and
// GUITexture. Not Unity: no navigation mesh, animation, particles or rendering.
namespace UnityEngine
{
    public sealed class NavMeshPath
    {
    }

    /// <summary>
    /// Stands in for the navigation mesh: each frame the agent moves its object straight toward
    /// the destination, over the ground plane, at its speed.
    /// </summary>
    public sealed class NavMeshAgent : Behaviour
    {
        [System.NonSerialized]
        readonly NavMeshPath m_Path = new NavMeshPath();
        [System.NonSerialized]
        bool m_bHasDestination;
        [System.NonSerialized]
        Vector3 m_Destination;

        public float speed { get; set; } = 3.5f;

        public NavMeshPath path
        {
            get { return m_Path; }
        }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_bHasDestination = true;
            return true;
        }

        void Update()
        {
            if (!m_bHasDestination)
            {
                return;
            }
            Vector3 way = m_Destination - transform.position;
            way.y = 0f;
            float step = speed * Time.deltaTime;
            transform.position += way.magnitude <= step ? way : way.normalized * step;
        }
    }

    public sealed class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        /// <summary>
        /// No animation is played, so no parameter is read.
        /// </summary>
        public void SetBool(string name, bool value)
        {
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public sealed class Material : Object
    {
        public Material(string contents)
        {
            name = contents;
        }
    }

    public sealed class MeshRenderer : Component
    {
        Material[] m_Materials = new Material[0];

        /// <summary>
        /// A copy of the array, as in Unity: assign a new one to change them.
        /// </summary>
        public Material[] materials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])value.Clone(); }
        }
    }

    /// <summary>
    /// While disabled, nothing under it is shown or can be pressed.
    /// </summary>
    public sealed class Canvas : Behaviour
    {
    }

    public sealed class GUITexture : Behaviour
    {
        public Rect pixelInset { get; set; }

        /// <summary>
        /// True for a screen point inside its rectangle.
        /// </summary>
        public bool HitTest(Vector3 screenPosition)
        {
            return pixelInset.Contains(screenPosition);
        }
    }
}
