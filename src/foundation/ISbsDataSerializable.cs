/*
 * Lets an object produce its own JsonSerializedSBSData for storage or sending.
 */
using Alsanor.Services.Core.Data;

namespace alsanor.spiritbubbles.foundation
{
   public interface ISbsDataSerializable
   {
      JsonSerializedSBSData ToSbsData();
   }
}
