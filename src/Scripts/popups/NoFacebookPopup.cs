using UnityEngine;

/// <summary>
/// A BasePopup that opens and closes behind the curtain without any cloud background.
/// </summary>
public class NoFacebookPopup : BasePopup
{
	protected override void _CreateBackground()
	{}
}
