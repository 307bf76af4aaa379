/*
 * Holds seven outfit keys, each value being the constant name with an OUTFIT_ prefix; MaskName
 * lists masks with the same seven endings.
 */
using UnityEngine;

public class OutfitName
{
    //Outfits
    public const string DEFAULT = "OUTFIT_DEFAULT";
    public const string FEMALE = "OUTFIT_FEMALE";
    public const string DUTCH = "OUTFIT_DUTCH";
    public const string PRO = "OUTFIT_PRO";
    public const string LEPRECHAUN = "OUTFIT_LEPRECHAUN";
    public const string LEGENDARY = "OUTFIT_LEGENDARY";
    public const string SMOKING = "OUTFIT_SMOKING";
}
