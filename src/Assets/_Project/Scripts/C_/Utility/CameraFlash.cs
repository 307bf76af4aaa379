/*
 * Flashes white and fades out. Start positions and scales the object, then iTween runs a value
 * from 1 to 0 over 0.7, each update writes that value as vertex-color alpha, and completion
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

public class CameraFlash : MonoBehaviour 
{
	private Material _material;

	// Use this for initialization
	void Start () 
	{
		// Adjust position
		Vector3 pos = transform.localPosition;
		pos.z = -6;
		transform.localPosition = pos;

		transform.localScale = new Vector3(900, 1200, 0);

		_material = gameObject.renderer.material;
		_material.color = Color.white;

		Hashtable param = new Hashtable();
		param.Add("from", 1);
		param.Add("to", 0);
		param.Add("time", 0.7f);
		param.Add("onupdatetarget", gameObject);
		// iTween finds these callbacks by name, so renaming the methods means changing these
		// strings too.
		param.Add("onupdate", "_CameraFlashUpdateCallBack");
		param.Add("oncompletetarget", gameObject);
		param.Add("oncomplete", "_CameraFlashCompleteCallBack");
		iTween.ValueTo(gameObject, param);
	}

	public void OnDestroy()
	{	
		// Stops this object's iTween tweens if it is destroyed before the fade completes.
		iTween.Stop(gameObject);
	}
	
	#region Callbacks
	
	private void _CameraFlashUpdateCallBack(float newValue)
	{
		Mesh tmpMesh = GetComponent<MeshFilter>().mesh;
		Vector2[] UVs = tmpMesh.uv;
		// Sized by the UV count, which gives one color per vertex; at a value of 0.35, every
		// vertex gets white with alpha 0.35.
		Color[] colors = new Color[UVs.Length];

		Color col = Color.white;
		col.a = newValue;
		for (int i=0 ; i < UVs.Length ; ++i)
		{
			colors[i] = col;
		}
		tmpMesh.colors = colors;
	}
	
	private void _CameraFlashCompleteCallBack()
	{			
		Destroy(gameObject);
	}
	
	#endregion
}
