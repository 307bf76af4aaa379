/*
 * Draws a jagged line between two points every frame. Interior vertices are spread along the line
 * and moved randomly by up to range in x and y, while both ends stay exact. A set start or end
 * object overrides its stored point.
 */
using UnityEngine;


public class Lightning : MonoBehaviour {

	private LineRenderer _line;

	public GameObject startObject, endObject;
	public Vector3 start, end;
	public int segments;
	public float range;
	public float startWidth, endWidth;
	
	
	void Start () 
	{
		_line = gameObject.AddComponent<LineRenderer>();
		
		_line.SetVertexCount( segments );
		_line.SetColors( new Color( 255,255,255 ), new Color( 255, 255, 255) );
		_line.material = (Material) Resources.Load("Materials/LightningMat",typeof(Material));
		_line.useWorldSpace = false;
		_line.castShadows = false;
		_line.useLightProbes = false;
		_line.SetWidth(startWidth, endWidth);
	}
	
	
	void LateUpdate () 
	{
		
		if(startObject != null)
		{
			start = startObject.transform.position;
		}

		if(endObject != null)
		{
			end = endObject.transform.position;
		}

		for(int i = 1; i < segments - 1; i++)
		{
			// Interior points use i / segments, so with 5 segments they sit at 0.2, 0.4 and 0.6 of
			// the way and the last gap is wider.
			Vector3 point = Vector3.Lerp( start, end, (float) i / (float)segments);
			point.x += Random.Range(-range, range);
			point.y += Random.Range(-range, range);
			_line.SetPosition(i, point);
		}
	
		_line.SetPosition(0, start);
		_line.SetPosition(segments -1 , end);
	}
}
