// Stand-in for UnityEngine.Camera (Unity 4): the screen and world maths, no drawing.
namespace UnityEngine {
	public class Camera : Behaviour {
	}
}
