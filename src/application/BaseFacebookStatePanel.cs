using UnityEngine;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Base class for state panels targeted to show login/logout / data-loading layouts in <see cref="FacebookUIController"/>.
	/// </summary>
	public abstract class BaseFacebookStatePanel : MonoBehaviour
	{
		protected FacebookUIDataProvider FacebookUIDataProvider { get; private set; }

		/// <summary>
		/// The provider is set before OnConfigure, so overrides can use it; before Configure it is
		/// null.
		/// </summary>
		public void Configure(FacebookUIDataProvider facebookUIDataProvider)
		{
			this.FacebookUIDataProvider = facebookUIDataProvider;
			OnConfigure();
		}

		protected virtual void OnConfigure()
		{
		}
	}
}
