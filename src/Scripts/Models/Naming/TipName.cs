using UnityEngine;

/// <summary>
/// The only constant here; its value is the plain "TIP".
/// </summary>
public class TipName
{
	//Ordered tips.
	public const string TIP = "TIP";
}
