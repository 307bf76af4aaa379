/*
 * Golden brick state with four levels. Enable keeps the level data, starts a repeating shine and
 * plays the level's hit clip. MakePhysical replays the clip, shines after 0.3 s and awards coins
 * scaled by level, brick size and a shared GOLDEN_MULTIPLIER variable. Disable cancels every
 * pending Invoke, which stops the shine loop.
 */
using UnityEngine;

public class GoldenBrickStateController : BrickStateController
{
	public static int LEVEL_GOLDEN = 0;
	public static int LEVEL_EMERALD = 1;
	public static int LEVEL_SAPHIRE = 2;
	public static int LEVEL_RUBY = 3;
	
	/// <summary>
	/// Large bricks double the coin count, truncated. Tiny bricks halve it, rounded up.
	/// </summary>
	public const float _LARGE_BRICK_MULTIPLIER = 2f;
	public const float _TINY_BRICK_MULTIPLIER = 0.5f;

	public GameObject	shine;

	private GoldenBrickStateData _goldenBrickStateData;

	public override void Enable( string prevStateName, object data = null )
	{
		// This is a direct cast, so data must be a GoldenBrickStateData; other data throws.
		_goldenBrickStateData = (GoldenBrickStateData)data;
		
		_PlayRandomShine( );
		_UpdateSprite( );
		_PlayShine( );
	}

	private void _PlayRandomShine()
	{
		if ( ! _brick.frozen ) {
			_PlayShine( );
			// With integer arguments, Random.Range returns 3 or 4. The loop stops once the brick
			// is frozen, or when Disable cancels it.
			Invoke( "_PlayRandomShine", Random.Range( 3, 5 ) );
		}
	}

	public override void Disable ( string prevStateName )
	{
		CancelInvoke( );
	}
	
	public override void MakePhysical()
	{
		_UpdateSprite( );
		Invoke( "_PlayShine", 0.3f );
		
		base.MakePhysical();
	}

	/// <summary>
	/// Each call raises the shared multiplier and spawns a UI popup, so every call changes later
	/// results.
	/// </summary>
	protected override int _DeterminCoinObjectAmount()
	{
		// determine which bonus
		int comboValue = 0;
		// A level matching none of the four constants leaves the base value at 0.
		if ( _goldenBrickStateData.level == LEVEL_GOLDEN )
		{
			comboValue = SettingsManager.Instance.coinObjectsPerGoldenBrick;
		}
		else if ( _goldenBrickStateData.level == LEVEL_EMERALD )
		{
			comboValue = SettingsManager.Instance.coinObjectsPerEmeraldBrick;
		}
		else if ( _goldenBrickStateData.level == LEVEL_SAPHIRE )
		{
			comboValue = SettingsManager.Instance.coinObjectsPerSaphireBrick;
		}
		else if ( _goldenBrickStateData.level == LEVEL_RUBY )
		{
			comboValue = SettingsManager.Instance.coinObjectsPerRubyBrick;
		}
		if ( _brick.large )
		{
			comboValue = (int)(comboValue * _LARGE_BRICK_MULTIPLIER);
		}
		else if ( _brick.tiny )
		{
			// For example, 3 coins on a tiny brick gives Ceil(1.5), which is 2.
			comboValue = (int)Mathf.Ceil( comboValue * _TINY_BRICK_MULTIPLIER );
		}
		// With the multiplier at 1 and a maximum of 5, it becomes 2. That turns 2 coins into 4.
		if ( VarManager.Instance.GetVar<int>( "GOLDEN_MULTIPLIER" ) < SettingsManager.Instance.maxGoldenBrickMultiplier)
		{
			VarManager.Instance.AddToVar<int>( "GOLDEN_MULTIPLIER", 1 );
		}
		comboValue *= VarManager.Instance.GetVar<int>( "GOLDEN_MULTIPLIER" );
		// The popup is parented to a scene object named Top and placed at this brick's screen
		// position.
		GameObject temp = NGUITools.AddChild(GameObject.Find("Top"),ResourceManager.Instance.GetByName("GOLDEN_MULTIPLIER"));
		
		temp.GetComponent<GoldenMultiplier>().multiplier = VarManager.Instance.GetVar<int>( "GOLDEN_MULTIPLIER" );
		temp.GetComponent<GoldenMultiplier>().position = Camera.main.WorldToScreenPoint( new Vector3( this.transform.position.x, this.transform.position.y, Camera.main.nearClipPlane ) ); 
		
		return comboValue;
	}

	private void _UpdateSprite()
	{
		tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();

		if ( animator != null )
		{
			if ( _goldenBrickStateData.level == LEVEL_GOLDEN )
			{
				animator.Play( "hitGolden" );
			}
			if ( _goldenBrickStateData.level == LEVEL_EMERALD )
			{
				animator.Play( "hitEmerald" );
			}
			if ( _goldenBrickStateData.level == LEVEL_SAPHIRE )
			{
				animator.Play( "hitSaphire" );
			}
			if ( _goldenBrickStateData.level == LEVEL_RUBY )
			{
				animator.Play( "hitRuby" );
			}
		}
	}

	private void _PlayShine()
	{
		if ( shine != null ) {
			// display it
			shine.SetActive( true );
			
			// set alpha
			shine.GetComponent<tk2dSprite>().color = new Color( 1, 1, 1, 0.8f );
			
			// listen to animation finished
			tk2dSpriteAnimator animator = shine.GetComponent<tk2dSpriteAnimator>();
			// This assignment replaces any earlier completion handler rather than adding to it.
			animator.AnimationCompleted = _HandleShineCompleted;
			
			// play animation
			animator.Play( "shine" );
		}
	}

	private void _HandleShineCompleted( tk2dSpriteAnimator caller, tk2dSpriteAnimationClip currentClip  ) 
	{
		shine.SetActive( false );
	}
}
