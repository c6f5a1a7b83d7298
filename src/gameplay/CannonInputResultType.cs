/*
 * Result of interpreting cannon input. None is 0 and so the default.
 */
namespace alsanor.spiritbubbles.gameplay
{
   public enum CannonInputResultType
   {
      None,
      Aim,
      Shoot,
      AimAndShoot,
      PauseAiming,
      StopAiming,
      RotateBack,
      SwapBubbles
   }
}
