// Stand-in for NGUI 3.x widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UILabel): they keep their state, nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour {
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect {
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	public Color color {
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha {
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width {
		get { return mWidth; }
		// Any value is kept, even a negative one, whereas NGUI raises it to the widget's minimum.
		set { mWidth = value; }
	}

	public int height {
		get { return mHeight; }
		set { mHeight = value; }
	}

	public int depth {
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>The size in the widget's own space (the pivot is its centre).</summary>
	public Vector2 localSize {
		get { return new Vector2(mWidth, mHeight); }
	}

	public void SetDimensions(int w, int h) {
		mWidth = w;
		mHeight = h;
	}
}

public class UIBasicSprite : UIWidget {
}

public class UISprite : UIBasicSprite {
	[SerializeField] private string mSpriteName;

	public string spriteName {
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}

public class UILabel : UIWidget {
	[SerializeField] private string mText = "";

	public string text {
		get { return mText; }
		set { mText = value; }
	}

	/// <summary>The text as it is shown: with no font to measure, nothing is cut or wrapped.</summary>
	public string processedText {
		get { return mText; }
	}
}
