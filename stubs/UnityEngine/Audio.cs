// Stand-in for UnityEngine.AudioSource and AudioClip (Unity 4): state only, nothing is heard.
namespace UnityEngine {
	public class AudioSource : Behaviour {
	}
}
