/*
 * Locks input by token: LockInput records a cause and returns a BlockInputToken, which is handed
 * to UnlockInput to release that lock.
 */
namespace alsanor.spiritbubbles
{
   public interface IBlockInputEngine
   {
      BlockInputToken LockInput(string cause);
      void UnlockInput(BlockInputToken token);
   }
}
