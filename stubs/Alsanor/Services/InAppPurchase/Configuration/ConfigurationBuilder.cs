// Stands in for the Alsanor in-app purchase configuration (Alsanor.Services.InAppPurchase.Configuration): the products to offer and each store's settings.
using System.Collections.Generic;

namespace Alsanor.Services.InAppPurchase.Configuration
{
    public class ConfigurationBuilder
    {
        private readonly StubStoreConfiguration _stubStore = new StubStoreConfiguration();
        private readonly GooglePlayConfiguration _googlePlay = new GooglePlayConfiguration();
        private readonly AppleStoreConfiguration _appleStore = new AppleStoreConfiguration();

        public List<string> ProductIds { get; } = new List<string>();

        public bool IsStubStoreConfigured { get; private set; }

        public ConfigurationBuilder AddConsumableProducts(List<string> productIds)
        {
            foreach (string productId in productIds)
            {
                if (!ProductIds.Contains(productId))
                {
                    ProductIds.Add(productId);
                }
            }
            return this;
        }

        public T Configure<T>() where T : class
        {
            if (typeof(T) == typeof(IStubStoreConfiguration))
            {
                IsStubStoreConfigured = true;
                return _stubStore as T;
            }
            if (typeof(T) == typeof(IGooglePlayConfiguration))
            {
                return _googlePlay as T;
            }
            if (typeof(T) == typeof(IAppleStoreConfiguration))
            {
                return _appleStore as T;
            }
            throw new System.ArgumentException("No store configuration " + typeof(T).Name);
        }

        private class StubStoreConfiguration : IStubStoreConfiguration
        {
            public List<Product> Products { get; private set; } = new List<Product>();

            public void SetProducts(List<Product> products)
            {
                Products = products;
            }
        }

        private class GooglePlayConfiguration : IGooglePlayConfiguration
        {
            public string PublicKey { get; private set; }

            public void SetPublicKey(string publicKey)
            {
                PublicKey = publicKey;
            }
        }

        private class AppleStoreConfiguration : IAppleStoreConfiguration
        {
        }
    }

    public interface IStubStoreConfiguration
    {
        List<Product> Products { get; }

        void SetProducts(List<Product> products);
    }

    public interface IGooglePlayConfiguration
    {
        void SetPublicKey(string publicKey);
    }

    public interface IAppleStoreConfiguration
    {
    }
}
