// Stand-in for UnityEngine's physics types (Unity 4): no solver; bounds, sweeps and raycasts.
namespace UnityEngine {
	public class Rigidbody : Component {
	}

	public class Collider : Component {
	}
}
