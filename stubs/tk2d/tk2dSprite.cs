// Stand-in for 2D Toolkit 2.x sprites (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite, tk2dTiledSprite, tk2dSpriteCollectionData): state only, nothing is drawn.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour {
}

public class tk2dBaseSprite : MonoBehaviour {
	[SerializeField] private tk2dSpriteCollectionData collection;
	[SerializeField] private int _spriteId;
	[SerializeField] private Color _color = Color.white;
	[SerializeField] protected Vector3 _scale = Vector3.one;

	public tk2dSpriteCollectionData Collection {
		get { return collection; }
		set { collection = value; }
	}

	public int spriteId {
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	public Color color {
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale {
		get { return _scale; }
		set { _scale = value; }
	}

	/// <summary>A flipped sprite is one with a negative x scale.</summary>
	public bool FlipX {
		get { return _scale.x < 0; }
		set { _scale.x = value ? -Mathf.Abs(_scale.x) : Mathf.Abs(_scale.x); }
	}

	/// <summary>The local bounds of the sprite's mesh: with no art, a unit square times the sprite's scale.</summary>
	public virtual Bounds GetBounds() {
		return new Bounds(Vector3.zero, new Vector3(Mathf.Abs(_scale.x), Mathf.Abs(_scale.y), 0));
	}
}

public class tk2dSprite : tk2dBaseSprite {
	public static tk2dSprite AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId) {
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.Collection = spriteCollection;
		sprite.spriteId = spriteId;
		return sprite;
	}
}

public class tk2dSlicedSprite : tk2dBaseSprite {
	[SerializeField] private Vector2 _dimensions = new Vector2(50, 50);

	public Vector2 dimensions {
		get { return _dimensions; }
		set { _dimensions = value; }
	}
}

public class tk2dTiledSprite : tk2dBaseSprite {
	[SerializeField] private Vector2 _dimensions = new Vector2(50, 50);

	public Vector2 dimensions {
		get { return _dimensions; }
		set { _dimensions = value; }
	}
}
