/*
 * Power-up that turns the brick currently held by the brick manager golden, returning false when
 * there is none.
 */
using UnityEngine;

public class GoldenBrickPowerUp : PowerUp
{
    private int _goldenBricksLeft;

    public GoldenBrickPowerUp()
        : base("UpgradableGoldenBricks")
    {
    }

    protected override bool _Execute()
    {
        if (Singleton<BrickManager>.Instance.currentBrick == null)
        {
            return false;
        }

        _TurnBrickGold(Singleton<BrickManager>.Instance.currentBrick, true);
        // Executed and completed are signalled back to back because the change takes effect at
        // once.
        _OnPowerUpExecuted();
        _OnPowerUpCompleted();

        return true;
    }

    public override void Cleanup()
    {
        base.Cleanup();
    }

    private void _TurnBrickGold(Brick brick, bool updateGoldenBrickCounter)
    {
        // Ice bricks are counted before the state change, since afterwards the brick no longer
        // reports ICE.
        if (brick.state == "ICE")
        {
            Singleton<VarManager>.Instance.AddToVar<int>("IceBricksTurnedGold", 1);
        }

        // The brick is reset to NORMAL before it enters GOLDEN.
        brick.ChangeState("NORMAL", null);
        brick.ChangeState("GOLDEN", new GoldenBrickStateData(level));

        Singleton<ResourceManager>.Instance.InstantiateByName("POOF", brick.transform.position);
    }
}
