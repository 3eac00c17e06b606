// Stand-in for Unity's engine: the legacy component shortcuts (gameObject.animation, audio, renderer ...) that old scripts use.
namespace UnityEngine
{
    public partial class Component
    {
        /// <summary>
        /// Unlike current Unity, where these shortcuts are obsolete and give errors, here each one
        /// just looks the component up with GetComponent.
        /// </summary>
        public Animation animation => go?.GetComponent<Animation>();
        public AudioSource audio => go?.GetComponent<AudioSource>();
        public Renderer renderer => go?.GetComponent<Renderer>();
        public Collider collider => go?.GetComponent<Collider>();
        public Rigidbody rigidbody => go?.GetComponent<Rigidbody>();
        public Camera camera => go?.GetComponent<Camera>();
    }
    public partial class GameObject
    {
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Camera camera => GetComponent<Camera>();
    }
}
