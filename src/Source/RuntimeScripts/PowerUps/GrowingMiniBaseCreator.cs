/*
 * Grows a mini base on a vine. Init places a floor 3 units above the Height variable at x = -3 or
 * 3, mirrors it if it touches any platform, puts a plant on it, builds a path of unit steps and
 * draws one hidden vine piece per step. The plant then moves one step at a time with iTween; each
 * completion reveals that step's vine piece and starts the next move, waiting while PHYSICS_PAUSED
 * is true. After the last step _EnlargeMiniBase widens the plant, sends MINIBASE_VINE_TOP_SPAWNED
 * and raises OnMinibasePositioned.
 */
using System.Collections;
using UnityEngine;

public class GrowingMiniBaseCreator
{
    /// <summary>
    /// Shared by all instances; starts at -1 and flips sign at the end of each Init, so successive
    /// mini bases alternate sides.
    /// </summary>
    private static int _DIRECTION = -1;
	private const float _MINI_BASE_OFFSET_Y = 3f; 
    private const float _VINE_OFFSET_Y = -0.5f;

   	/// <summary>
   	/// Unit steps the plant follows in order; also the layout of the vine, one piece per step.
   	/// </summary>
   	ArrayList vinePath;
	/// <summary>
	/// Index of the next step to take, and of the vine piece revealed when that step ends.
	/// </summary>
	int positionIndex;
	GameObject miniBase;
	GameObject floor;
	Vector3 _targetPos;
	
	ArrayList _vineGraphics;
    
    public GrowingMiniBaseCreator()
	{
        vinePath = new ArrayList();

	}

    public delegate void MiniBaseEventHandler();

    /// <summary>
    /// Raised once, after the plant has reached the end of the path and been widened.
    /// </summary>
    public event MiniBaseEventHandler OnMinibasePositioned;
	
	public void Init(int level)
	{

        GameObject gameWorld = GameObject.Find("GameWorld");

        //first we would like to check if the platform that spawned
        //this powerup is in an intersection either to the left or the right
        
        PlatformCollider[] allColliders = gameWorld.GetComponentsInChildren<PlatformCollider>();

        floor = Singleton<ResourceManager>.Instance.InstantiateByName("MINI_BASE" + level, Vector3.zero, gameWorld);

        Vector3 v3;

		v3 = new Vector3();
		// The height is taken relative to GameWorld's y because the floor is positioned locally
		// under GameWorld.
		v3.y = Singleton<VarManager>.Instance.GetVar<float>("Height") + _MINI_BASE_OFFSET_Y - gameWorld.transform.position.y;
		v3.z = 5f;

        v3.x = _DIRECTION * 3f;
		floor.transform.localPosition = v3;
		floor.transform.localRotation = new Quaternion();

        Collider[] myColliders = floor.GetComponentsInChildren<Collider>();

        Bounds myBounds = myColliders[0].bounds;

        foreach (Collider collider in myColliders)
            myBounds.Encapsulate(collider.bounds);

        bool overlap = false;
	    //try to find overlapping bricks
        foreach (PlatformCollider collider in allColliders)
        {
            Collider[] platformColliders = collider.GetComponentsInChildren<Collider>();

            foreach (Collider platformCollider in platformColliders)
            {
                Bounds bounds = platformCollider.bounds;

                //Bellow the level
                bounds.SetMinMax(bounds.min + new Vector3(0f, -10f, 0f), bounds.max);

                if (myBounds.Intersects(bounds))
                {
                    overlap = true;
                    Debug.Log("Overlap is true! with platform at: " + platformCollider.transform.position);
                    break;
                }
            }

        }



        //so overlap holds some bricks.. then we move this guy to the other side
        if (overlap)
        {
            Vector3 newPos = floor.transform.position;
            // On overlap the floor is mirrored across x = 0, for example -3 becomes 3.
            newPos.x *= -1;
            floor.transform.position = newPos;
        }

        Singleton<ResourceManager>.Instance.InstantiateByName("POOF", v3); 

		miniBase = Singleton<ResourceManager>.Instance.InstantiateByName("MINI_BASE_PLANT", floor.transform.localPosition, floor);
		
		// Integer Random.Range excludes the upper bound, so it yields -2, -1 or 0; with _DIRECTION
		// -1 that becomes 2, 1 or 0.
		int x = _DIRECTION * Random.Range(-2, 1);
        
        //we would like to limit the size in the case of an overlap
        if (overlap)
        {
            x = 0;
        }

		miniBase.AddComponent<iTweenDelegate>();

        //below construction algorithm comes here

        int i = 0;

        // Without overlap the path is 6 up, 3 sideways, 2 up, 3 + |x| the other way, 2 up; x = -2
        // gives 6 up, 3 right, 2 up, 5 left, 2 up, 18 steps. With overlap x is 0 and both sideways
        // runs are skipped, leaving 10 up.
        for (i = 0; i < 6; i++)
        {
            vinePath.Add(Vector3.up);
        }

        if (!overlap)
        {

            for (i = 0; i < 3; i++)
            {
                if (x < 0)
                    vinePath.Add(Vector3.right);
                else
                    vinePath.Add(Vector3.left);
            }

        }

        for (i = 0; i < 2; i++)
        {
            vinePath.Add(Vector3.up);
        }

        if (!overlap)
        {

            for (i = 0; i < 3 + Mathf.Abs(x); i++)
            {
                if (x < 0)
                    vinePath.Add(Vector3.left);
                else
                    vinePath.Add(Vector3.right);
            }

        }

        for (i = 0; i < 2; i++)
        {
            vinePath.Add(Vector3.up);
        }
		
		_DrawVine();
	
		positionIndex = 0;
		_GotoNextPosition();

        // Flipped last, so the next mini base starts on the other side.
        _DIRECTION *= -1;
	}
	
	// Take the vinePath Array and replace all positions with graphical props
	// that have the correct rotation.
	private void _DrawVine()
	{
		_vineGraphics = new ArrayList();
        GameObject floor = this.floor;
		// The drawing cursor starts one unit further in z and half a unit lower than the floor,
		// then advances by each step before its piece is placed.
		Vector3 pos = this.floor.transform.localPosition;
        pos.z++;
        pos.y += _VINE_OFFSET_Y;
		for(int i = 0; i < vinePath.Count; i++)
		{
		
			Vector3 p1 = (Vector3)vinePath[i];
			
			pos += p1;

			Vector3 p2 = pos + Vector3.up;
			
			// if there is a point after this one next in the sequence use it instead
			if(i < vinePath.Count - 1)
				p2 = pos + (Vector3)vinePath[i + 1];
			
			// middle is the cursor before this step, so r is this step plus the next one: up then
			// up gives (0,2), 90 degrees; up then left gives (-1,1), 135 degrees; the last step
			// pairs with up.
			Vector3 middle = pos - (Vector3)vinePath[i];
			Vector3 r = p2 - middle;
			
			// Atan2 returns radians; dividing by 2π and multiplying by 360 gives degrees, rounded
			// so the exact comparisons below work.
			float rotation = Mathf.Round(((Mathf.Atan2(r.y, r.x))/6.28318530718f)*360);

            // Piece choice: 90 straight up, 0 going right, 180 going left; 135 and 45 are corners,
            // split by whether this step itself is up or sideways.
            if (rotation == 90f)
            {
                _vineGraphics.Add(Singleton<ResourceManager>.Instance.InstantiateByName("BEANSTALK_PART_HORIZONTAL", pos, floor, Quaternion.Euler(0f, 0f, 0f)));
            }
            else if (rotation == 0)
            {
                _vineGraphics.Add(Singleton<ResourceManager>.Instance.InstantiateByName("BEANSTALK_PART_VERTICAL", pos, floor, Quaternion.Euler(0f, 0f, -90f)));
            }
            else if (rotation == 180f)
            {
                _vineGraphics.Add(Singleton<ResourceManager>.Instance.InstantiateByName("BEANSTALK_PART_HORIZONTAL", pos, floor, Quaternion.Euler(0f, 0f, 90f)));
            }
            else if (rotation == 135f && p1 == Vector3.up)
            {
                _vineGraphics.Add(Singleton<ResourceManager>.Instance.InstantiateByName("BEANSTALK_PART_CORNER_IN", pos, floor, Quaternion.Euler(0f, 0f, 90f)));
            }
            else if (rotation == 135 && p1 == Vector3.left)
            {
                _vineGraphics.Add(Singleton<ResourceManager>.Instance.InstantiateByName("BEANSTALK_PART_CORNER_OUT", pos, floor, Quaternion.Euler(0f, 0f, 90f)));
            }
            else if (rotation == 45f && p1 == Vector3.up)
            {
                _vineGraphics.Add(Singleton<ResourceManager>.Instance.InstantiateByName("BEANSTALK_PART_CORNER_OUT", pos, floor, Quaternion.Euler(0f, 0f, 0f)));
            }
            else if (rotation == 45f && p1 == Vector3.right)
            {
                _vineGraphics.Add(Singleton<ResourceManager>.Instance.InstantiateByName("BEANSTALK_PART_CORNER_IN", pos, floor, Quaternion.Euler(0f, 0f, 0f)));
            }

		}
		
		// visibility set to false so they can be enabled one by one.
		foreach(GameObject piece in _vineGraphics)
		{
			piece.SetActive(false);
		}
	}
	
	private void _GotoNextPosition()
	{

        // Once every step has been taken the plant is widened instead of moved.
        if (positionIndex >= vinePath.Count)
        {
            _EnlargeMiniBase();
            return;
        }

        // The handler later sets the plant exactly on this target, so each next step starts from
        // the intended point.
        _targetPos = miniBase.transform.localPosition + (Vector3)vinePath[positionIndex];

		//we add the OnComplete listener here and remove it as soon as the tween is really complete
		//otherwise, whenever the tweening breaks, we might assign an OnComplete event more than once -look at the affected
		//code a couple of lines down
		iTweenDelegate tweenDelegate = miniBase.GetComponent<iTweenDelegate>();
		tweenDelegate.OnComplete += HandleTweenDelegateOnComplete;			

        var map = new Hashtable();

        // Each step takes 0.1 seconds at constant speed, in local coordinates.
        map.Add("time", 0.1f);
        map.Add("easetype", iTween.EaseType.linear);
        map.Add("position", _targetPos);
        map.Add("islocal", true);
        map.Add("oncomplete", "_OnITweenComplete");
        map.Add("oncompletetarget", miniBase);

        iTween.MoveTo(miniBase, map);
	}

	void HandleTweenDelegateOnComplete(iTweenDelegate tweenDelegate, GameObject gameObject)
	{

		tweenDelegate.OnComplete -= HandleTweenDelegateOnComplete;			
        miniBase.transform.localPosition = _targetPos;

		// positionIndex still refers to the step just finished, so the revealed piece is the one
		// drawn for it.
		GameObject nextVinePiece = (GameObject)_vineGraphics[positionIndex];
		nextVinePiece.SetActive(true);

        Singleton<EventManager>.Instance.DispatchEvent(new PowerUpEvent(PowerUpEvent.MINIBASE_VINE_PIECE_SPAWNED, null));

		positionIndex++;

        // While physics is paused the next move waits for the PHYSICS_PAUSED event; that listener
        // removes itself and resumes once the flag is false.
        if (Singleton<VarManager>.Instance.GetVar<bool>("PHYSICS_PAUSED"))
        {
            Singleton<EventManager>.Instance.AddEventListener("PHYSICS_PAUSED", _HandlePhysicsPausedChanged);
        }
        else
        {
		    _GotoNextPosition();
		}
	}

    private void _HandlePhysicsPausedChanged(BaseEvent evt)
    {

        if (!Singleton<VarManager>.Instance.GetVar<bool>("PHYSICS_PAUSED"))
        {
            Singleton<EventManager>.Instance.RemoveEventListener("PHYSICS_PAUSED", _HandlePhysicsPausedChanged);
            _GotoNextPosition();
        }
    }  

    private void _EnlargeMiniBase()
    {
        Vector3 newPos;
        
        // The Left and Right children move to x = -2.5 and 2.5 and the tiled Center sprite is
        // stretched to 180 wide, giving the wider top.
        GameObject left = ZentaVel.FindChildByName(miniBase, "Left");
        newPos = left.transform.localPosition;
        newPos.x = -2.5f;
        left.transform.localPosition = newPos;

        GameObject right = ZentaVel.FindChildByName(miniBase, "Right");
        newPos = right.transform.localPosition;
        newPos.x = 2.5f;
        right.transform.localPosition = newPos;

        GameObject center = ZentaVel.FindChildByName(miniBase, "Center");

        tk2dTiledSprite centerSprite = center.GetComponent<tk2dTiledSprite>();

        Vector2 dimensions = centerSprite.dimensions;

        dimensions.x = 180f;

        centerSprite.dimensions = dimensions;

        //And the final POOF!! :P ~~~ (^.^) ~~~
        Singleton<ResourceManager>.Instance.InstantiateByName("POOF", miniBase.transform.position);

        Singleton<EventManager>.Instance.DispatchEvent(new PowerUpEvent(PowerUpEvent.MINIBASE_VINE_TOP_SPAWNED));


        // Only invoked when something subscribed, since raising a null event would throw.
        if (OnMinibasePositioned != null)
            OnMinibasePositioned();

    }
}
