/*
 * Child context for the screen list that creates no controllers and adds no bindings beyond the
 * base ones.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.listofscreens
{
	public class ListOfScreensContext : BaseControllerContext
	{
		public ListOfScreensContext(ContextView contextView) : base(contextView)
		{
		}

		override protected List<BaseController> CreateControllers()
		{
			var controllers = new List<BaseController>();
			return controllers;
		}

		override protected void mapBindings()
		{
			base.mapBindings();
		}
	}
}
