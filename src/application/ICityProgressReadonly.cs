/*
 * Read-only access to a city's progress, limited to its ResourceCollection.
 */
namespace alsanor.spiritbubbles.application
{
   public interface ICityProgressReadonly
   {
      ResourceCollection GetResources();
   }
}
