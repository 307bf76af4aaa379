/*
 * On Awake, copies gravity, solver iterations and, when a brick material is assigned, its friction
 * and bounciness from the settings manager into Unity physics.
 */
using UnityEngine;


public class PhysicsManager : MonoBehaviour {

    public PhysicMaterial brickPhysicsMaterial;

	// Use this for initialization
	void Awake () {
		// Gravity acts along the y axis only.
		Physics.gravity = new Vector3(0f, Singleton<SettingsManager>.Instance.gravity, 0f);
		Physics.solverIterationCount = Singleton<SettingsManager>.Instance.solverIterationCount;
		if(brickPhysicsMaterial)
		{
			brickPhysicsMaterial.staticFriction = Singleton<SettingsManager>.Instance.staticFriction;
			brickPhysicsMaterial.dynamicFriction = Singleton<SettingsManager>.Instance.dynamicFriction;
			brickPhysicsMaterial.bounciness = Singleton<SettingsManager>.Instance.bounciness;
		}
	}
}
