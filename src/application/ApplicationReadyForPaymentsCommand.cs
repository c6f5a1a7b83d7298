/*
 * Connects the injected payment service to the injected listener through SetListener, so purchases
 * that pass validation are applied through that listener.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ApplicationReadyForPaymentsCommand : BaseCommand
	{
		[Inject]
		public IPaymentService _paymentService { private get; set; }

		[Inject]
		public PaymentServiceListener _paymentServiceListener { private get; set; }

		public void Execute()
		{
			_paymentService.SetListener(_paymentServiceListener);
		}
	}
}
