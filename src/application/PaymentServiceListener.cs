/*
 * Applies a validated purchase to the player's data. Extra shop items run the extended lives
 * unlock command. Any other product id adds its configured total coins to the user inventory and
 * then saves user data through a command.
 */
using Alsanor.Services.Payment;
using alsanor.spiritbubbles.foundation;
using Alsanor.Services.InAppPurchase;

namespace alsanor.spiritbubbles.application
{
	public class PaymentServiceListener : IPaymentServiceListener
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }
	
		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		[Inject]
		public ConfigService _configService { private get; set; }

		

		#region IPaymentServiceListener


		public void OnBuyProductWasSuccessful(string productId)
		{
			CoinsShopConfig coinsShopConfig = _configService.GetConfig<CoinsShopConfig>();
			if (coinsShopConfig.IsExtraShopItem(productId))
			{
				OnBoughtExtendedLives();
			}
			else
			{
				OnBoughtCoins(productId);
			}
		}


		void OnBoughtExtendedLives()
		{
			_commandFactory.Get<UnlockExtendedLivesCommand>().Execute();
		}

		
		void OnBoughtCoins(string productId)
		{
			CoinsShopConfig coinsShopConfig = _configService.GetConfig<CoinsShopConfig>();

			CoinsPackageConfigEntry entry = coinsShopConfig.GetEntryForId(productId);
			// The whole package total is added as one CoinsTransaction, and user data is saved
			// right after so the credit persists.
			int totalCoins = entry.CalculateTotalCoins();
			_userDataModel.ModifyInventory(new CoinsTransaction(totalCoins));



			_commandFactory.Get<SaveUserDataCommand>().Execute();
		}


		#endregion // IPaymentServiceListener
	}
}
