/*
 * Places the mini base prefab for the given level beside the tower, alternating sides across calls
 * through the static DIRECTION. The base goes 3 units above the Height variable in GameWorld's
 * local space and is mirrored on the left side. It moves to the opposite side if its collider
 * bounds intersect any platform collider.
 */
using UnityEngine;

public class StandardMiniBaseCreator
{
    private float _MINI_BASE_OFFSET_Y = 3f;

    /// <summary>
    /// Static, so the side alternates across all instances: starting at -1, the first base goes to
    /// x = -3 and the next to x = 3.
    /// </summary>
    public static int DIRECTION = -1;

    public StandardMiniBaseCreator()
    {
    }

    public void Init(int level)
    {

        GameObject _GameWorld = GameObject.Find("GameWorld");

        PlatformCollider[] _platforms = _GameWorld.GetComponentsInChildren<PlatformCollider>();

        GameObject _miniBase = Singleton<ResourceManager>.Instance.InstantiateByName("MINI_BASE" + level, Vector3.zero, _GameWorld);
        // The x of -12 is always replaced below; y subtracts GameWorld's y because the result is
        // assigned as localPosition under GameWorld.
        Vector3 _position = new Vector3()
        {
            x = -12,
            y = Singleton<VarManager>.Instance.GetVar<float>("Height") + _MINI_BASE_OFFSET_Y - _GameWorld.transform.position.y,
            z = 5
        };

        if (DIRECTION == 1)
        {
            _position.x = 3;
        }
        else
        {
            _position.x = -3;
        }

        DIRECTION *= -1;
        
        if(_position.x < 0) {
            Vector3 _scale = _miniBase.transform.localScale;
            _scale.x *= -1;
            _miniBase.transform.localScale = _scale;
        }

       _miniBase.transform.localPosition = _position;
       _miniBase.transform.localRotation = new Quaternion();

        Collider[] _miniBaseColliders = _miniBase.GetComponentsInChildren<Collider>();

        // The first collider seeds the bounds, so the prefab needs at least one collider; the loop
        // then grows the bounds to cover all of them.
        Bounds _miniBaseBounds = _miniBaseColliders[0].bounds;

        foreach (Collider _miniBaseCollider in _miniBaseColliders)
        {
            _miniBaseBounds.Encapsulate(_miniBaseCollider.bounds);
        }

        //turn miniBase around if it overlaps a platform
        bool _overlap = false;

        foreach (PlatformCollider _platform in _platforms)
        {
            foreach (Collider _platformCollider in _platform.GetComponentsInChildren<Collider>())
            {
                if (_platformCollider.bounds.Intersects(_miniBaseBounds))
                {
                    _overlap = true;
                    Debug.Log("Overlap is true! with platform at: " + _platform.transform.position);
                    // The break ends only the inner loop; later platforms are still checked but
                    // cannot clear the flag.
                    break;
                }
            }
        }

        if (_overlap)
        {
            // Mirroring uses the world position, so the base flips around world x = 0, and
            // negating the scale undoes or applies the left-side mirror.
            Vector3 _newPosition = _miniBase.transform.position;

            _newPosition.x *= -1;
            _miniBase.transform.position = _newPosition;

            Vector3 _newScale = _miniBase.transform.localScale;

            _newScale.x *= -1;
            _miniBase.transform.localScale = _newScale;
        }

        Singleton<ResourceManager>.Instance.InstantiateByName("POOF", _miniBase.transform.position, null);
    }
}
