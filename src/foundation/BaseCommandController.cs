namespace alsanor.spiritbubbles.foundation
{
    public abstract class BaseCommandController : BaseController
    {
        /// <summary>
        /// Filled by injection; only subclasses can read it.
        /// </summary>
        [Inject]
        public CommandFactory _commandFactory { protected get; set; }
    }
}
