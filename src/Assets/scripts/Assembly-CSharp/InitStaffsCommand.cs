/*
 * Registers the staffs with StaffManager in two groups. The special group is built with different
 * Staff constructor overloads, some of which carry objective lists. The regular group holds
 * EnemyBlockerStaff entries, each tied to one in-game event name, and InitStatisticsCommand counts
 * those same names.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitStaffsCommand : AbstractCommand
{
    public InitStaffsCommand()
        : base()
    {
    }

    public override void Execute()
    {
        // The default staff passes 0 as its number and an empty string where the other special
        // staffs pass a name such as PowerupAtStart.
        StaffManager.Instance.RegisterStaff(new Staff("STAFF_DEFAULT", 0, string.Empty), "STAFF_GROUP_SPECIAL");
        StaffManager.Instance.RegisterStaff(new Staff("STAFF_IVORY", 2500, "PowerupAtStart", true, false, new List<ObjectiveTarget>{new ObjectivePowerUpsUnlocked(1)}), "STAFF_GROUP_SPECIAL");
        StaffManager.Instance.RegisterStaff(new Staff("STAFF_EYE_OF_THE_FROG", 5000, "PowerupsVisible", true, false, new List<ObjectiveTarget>{new ObjectivePowerUpsUnlocked(1)}), "STAFF_GROUP_SPECIAL");
        // Unlike the two entries above, this one passes the ints 1 and 0 where they pass two
        // bools, and it requires ObjectivePowerUpsUnlocked(2) instead of 1.
        StaffManager.Instance.RegisterStaff(new Staff("STAFF_MAGICIAN", 22000, "AdditionalPowerupSlot", 1, 0, new List<ObjectiveTarget>{new ObjectivePowerUpsUnlocked(2)}), "STAFF_GROUP_SPECIAL");

        // Each regular staff passes the key ProhibitedInGameEventName with one enemy event name.
        StaffManager.Instance.RegisterStaff(new EnemyBlockerStaff("STAFF_OF_THE_FLASH", 7500, "ProhibitedInGameEventName", "EnemySpeedUp"), "STAFF_GROUP_REGULAR");
        StaffManager.Instance.RegisterStaff(new EnemyBlockerStaff("STAFF_CANDY_CANE", 8000, "ProhibitedInGameEventName", "EnemyIce"), "STAFF_GROUP_REGULAR");
        StaffManager.Instance.RegisterStaff(new EnemyBlockerStaff("STAFF_FEATHERED", 8500, "ProhibitedInGameEventName", "EnemyObstacle"), "STAFF_GROUP_REGULAR");
        StaffManager.Instance.RegisterStaff(new EnemyBlockerStaff("STAFF_BLIND_MANS_STICK", 9000, "ProhibitedInGameEventName", "EnemyInvisible"), "STAFF_GROUP_REGULAR");
        StaffManager.Instance.RegisterStaff(new EnemyBlockerStaff("STAFF_LARGE", 10000, "ProhibitedInGameEventName", "EnemyLarge"), "STAFF_GROUP_REGULAR");
    }
}
