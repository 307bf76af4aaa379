// Stand-in for UnityEngine.Renderer and its kin (Unity 4): state only, nothing is drawn.
namespace UnityEngine {
	public class Renderer : Component {
	}
}
