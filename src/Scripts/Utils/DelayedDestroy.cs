/*
 * Destroys its own GameObject a given number of seconds after DestroyAfter is called.
 */
using UnityEngine;

public class DelayedDestroy : MonoBehaviour {

  public void DestroyAfter(float delay) {
    // Invoke finds the method by its name string.
    Invoke("_DoDestroy", delay);
  }
  private void _DoDestroy() {
    Destroy(gameObject);
  }
}
