namespace alsanor.spiritbubbles.foundation
{
   public interface ISbsDataSerializable
   {
      JsonSerializedSBSData ToSbsData();
   }
}
