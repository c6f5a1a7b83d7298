// Stands in for the Alsanor in-app purchase entry point (Alsanor.Services.InAppPurchase.AlsanorPurchasing): starts the billing stand-in.
namespace Alsanor.Services.InAppPurchase
{
    public static class AlsanorPurchasing
    {
        public static void Initialize(IStoreListener listener, Configuration.ConfigurationBuilder builder)
        {
            new StubStore(listener, builder).Initialize();
        }
    }

    public static class AlsanorPurchasingLoggingUtil
    {
        public static bool VerboseLogging;
    }
}
