
/*
 * User action on a default modal. Ok is 0 and so the default.
 */
namespace alsanor.spiritbubbles.foundation
{

    public enum DefaultModalUserAction
    {
        Ok,
        Cancel
    }

}
