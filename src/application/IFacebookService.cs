/*
 * Login service exposing a state and a user ID. Login and Logout return nothing, so completion is
 * observed through LoginCompleteSignal and LogoutCompleteSignal.
 */
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
   public interface IFacebookService
   {
      LoginState LoginState { get; }
      
      string UserId { get; }

      void Initialize();

      void Login();

      void Logout();
      
      Signal LoginCompleteSignal{get;}
      
      Signal LogoutCompleteSignal{get;}
   }
}
