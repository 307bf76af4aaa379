/*
 * Holds staff keys in two groups, base and selectable, plus two group keys. Every value starts
 * with STAFF_, whether or not the constant name does, as with DEFAULT and CANDY_CANE.
 */
using UnityEngine;

public class StaffName
{
    //Base staffs
    public const string DEFAULT = "STAFF_DEFAULT";
    public const string STAFF_MAGICIAN = "STAFF_MAGICIAN";
    public const string EYE_OF_THE_FROG = "STAFF_EYE_OF_THE_FROG";
    public const string STAFF_IVORY = "STAFF_IVORY";

    //Selectable staffs
    public const string STAFF_BEGGAR = "STAFF_BEGGAR";
    public const string STAFF_OF_THE_FLASH = "STAFF_OF_THE_FLASH";
    public const string CANDY_CANE = "STAFF_CANDY_CANE";
    public const string STAFF_LARGE = "STAFF_LARGE";
    public const string STAFF_TINY = "STAFF_TINY";
    public const string BLIND_MANS_STICK = "STAFF_BLIND_MANS_STICK";
    public const string STAFF_FEATHERED = "STAFF_FEATHERED";

    //Product Ids
    public const string GROUP_REGULAR = "STAFF_GROUP_REGULAR";
    public const string GROUP_SPECIAL = "STAFF_GROUP_SPECIAL";
}
