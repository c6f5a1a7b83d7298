/*
 * Sets up the world hub's injection context: it creates a single WorldHubController and, after the
 * base bindings, binds ModalDialogModel as a singleton.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.worldhub
{
	class WorldHubContext : BaseControllerContext
	{
		public WorldHubContext(ContextView contextView) : base(contextView)
		{
		}

		protected override List<BaseController> CreateControllers()
		{
			return new List<BaseController>
			{
				new WorldHubController()
			};
		}

		protected override void mapBindings()
		{
			base.mapBindings();

			injectionBinder.Bind<ModalDialogModel>().ToSingleton();
		}


	}
}
