/*
 * Registers six power-up instances with PowerUpManager and then calls its Init.
 * InitMissionsCommand builds one mission target per entry in the manager's powerUps list, so this
 * command must run before that one.
 */
using UnityEngine;

public class InitPowerUpsCommand : AbstractCommand {

    public InitPowerUpsCommand() : base(null, null)
    {

    }

    public override void Execute()
    {
        Singleton<PowerUpManager>.Instance.RegisterPowerUp(new StabilizePowerUp());
        Singleton<PowerUpManager>.Instance.RegisterPowerUp(new GoldenBrickPowerUp());
        Singleton<PowerUpManager>.Instance.RegisterPowerUp(new MiniBasePowerUp());
        Singleton<PowerUpManager>.Instance.RegisterPowerUp(new LongBrickPowerUp());
        Singleton<PowerUpManager>.Instance.RegisterPowerUp(new ExtraManaPowerup());
        Singleton<PowerUpManager>.Instance.RegisterPowerUp(new ExtraHealthPowerup());
        // Init is called only after all six are registered.
        Singleton<PowerUpManager>.Instance.Init();
    }
}
