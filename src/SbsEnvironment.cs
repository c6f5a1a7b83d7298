/*
 * Resolves per-environment settings from a single current environment id: ids, keys, bundle
 * identifiers and social app ids. The id is read lazily through SbsEnvironmentId.Load and cached
 * in _currentId. CurrentEnvironment maps the id back to an Environment value, and
 * GooglePaymentPublicKey and each Current* property look up their value in a dictionary keyed by
 * that environment. Setting CurrentEnvironment turns the enum into its id and stores it through
 * the private CurrentId setter.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


/**
 * Holds different environment dependend values like facebookID, bundleIdentifier, publicKey, etcpp.
 * 
 */
public static class SbsEnvironment
{
    /// <summary>
    /// Each environment needs an entry in every map below, otherwise the property that reads that
    /// map throws KeyNotFoundException.
    /// </summary>
    public enum Environment
    {
        CI,
        STAGING,
        PRODUCTION
    };

    /// <summary>
    /// These exact strings are the keys of mapIdToEnv, so the loaded resource text must match one
    /// of them character for character.
    /// </summary>
    public const string ID_CI = "6jea0vptwu8depehosoczrpt";
    public const string ID_STAGING = "qboa9ayirygfyijo540hfym4";
    public const string ID_PRODUCTION = "2nai37qqwfv93rg53zuufy52";

    public const string TRACKING_HOST = "tracking.example/w";

    public const string PUBLIC_KEY_CI = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAvGi0OoRu+e+xxdyHsMF+KBfzvgUefj6pWue83k1jMovYX6sfKg+9pfw2JR4tC4ajEOlJkyYKtahaiRI1S42uMZVbEom3/xzZVkpUQeLg+YGZkTpqkLtRNqYlJShdwTUrMPrnj2TU7Ky7dkpESDRvZuurW2Kr2V6lUbTrnBQDGsP/YiSzwzCvtBnBLJoRU8Lb4DKQ5E/kgeHPWJCQqM7YL+TTE/r2/PGMGUuRpuwiR6I4F4kPfTsFSX1Ci3JClSfx7lQF+GMEwIuaC6nNDV1IzBxpNjLX/VTK+/dZMwmwXtehnV+MjXKGkkuFIJxej3hCpVSANbpGRkZJylsfOIffHwIDAQAB";
    private const string PUBLIC_KEY_STAGING = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAyzoS6quzeh3RKF5RrbP90ErAwdBfpcC186RTGhoNcjPBLdU/b4vcJSz+nkPem9CzU9zkmDuK8234TibT/kk8j/3tZ+91L2YEnG2HbgBotEcmxfFvCijpriurntUVULnive6p+N5erDYShJXjjhykk5wEnI2n966xYCzGEVybSkYGWkM2cvbLHLTQemglBnnQsR3H43OlVYxBWq3P6IyUlRUBbwAUZyN0aRqTymfTJfTAymARdMV9HpgmoCvxhyO0CBQzuXLoHAcWjIs6SYj1z4pb/3CzQeq+fo2sqF6yFkZkZB37qJJ39rXCTavQlBOynpD9rk7rRr2vSAvdVYo7MQIDAQAB";
    private const string PUBLIC_KEY_PRODUCTION = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAtfL72tGVsVRTwrVhrxd7Z16VJB9YI2gg+CzyziXkDIlF0eWihS5hUlN/1l+skOinz5DYWVLsJyNeXe577tIOhv11wGrT5yVY82qxSL4lvAZ6tlxmrukDTbkAFjW1ZnWiBYVzR0sXA1F6OEdJuavnYpqUb8pXAT+dd589FqSGamWLzTy1wHorAWF85cx0SqBQNBkR8ni6CXCuHm0eRf7U7QnSfk7NnKL/MstcBzM6YAw0RgEvHwxvtbkSdXtE7e5n+7VpSVTGMfoV6JuutE4MPXUjbFDovXLaWL7MqR3afL3vesw7BaDD8aTvi9FmW/0P3eKUq/cpeBYpINScQc0FTwIDAQAB";

    public const string GOOGLE_PAYMENT_PUBLIC_KEY_CI = "";
    public const string GOOGLE_PAYMENT_PUBLIC_KEY_STAGING = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAgXmLLWOX9TFCGxbpRKEspO3a9Z0NpJwaOXqMitJRfxwvvBuANfeK0WCVp8zAzDRGw7WZloDFtmOwQ+9Zry6t9JlmI7kPGfyKNgbYCUBPeBvfYa/5Usfo3kuG1bhtaIwYchgu3GLnt+eJS5QmUGKAjane2AS3hS7+GtEF29RQY2nRmTRPPzndqvvuwDy67SNlvXADG+b6Zq4onFnyU0Oo7+pBP04hDk4vuRUOBZ7egMvBF6NfdGo3iy2TeuQfqNezja2fGqHvBLjt2tpruKCTWO+iiLDqfhNyMHjMuCWEHr1zE+YXUVsRiZWajYgN8HZ6DxnkK8MiyZLL0Zq7a8QwSQIDAQAB";
    public const string GOOGLE_PAYMENT_PUBLIC_KEY_PRODUCTION = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEArSNGirqAwdvH4WqZX9H6ggTCiuS2RmSYzxKLxCgGLYkl8yJhxwHniPFObjnrdDj5s95kz4mvV8wAQDQFmOSquPB4c8REnPJaq8dk3TURqrrW8mOq1dx31eiAZWU/m+Pkmlbgmb7PVk6GECuVEHo+DvM4J2KLL0lXt+Lg6vIKxVBrtKc1Pa2WvCragl6AMyADXo3yo4UwK1jDfFlccl+yUZfByIx4S8AeACtw5d/9HVt5td8YeqPdFZ6LT4hB5bLVrFCF33GEMiaXBHDzPNqnpX+ntFBkFVk/MXvr1Bnosfex3zTSu73R1DQ7PEmr2ZEEbUC0kernJg6OH1QChkSXRwIDAQAB";

    public const string UPDATE_URL_CI = "https://rink.hockeyapp.net/apps/YOUR_HOCKEYAPP_APP_ID";
    public const string UPDATE_URL_STAGING = "market://details?id=net.example.bubbleisland2.staging";
    public const string UPDATE_URL_PRODUCTION = "market://details?id=net.example.bubbleisland2";

    public const string ALSANOR_NETWORK_MOPUB_AD_UNIT_PHONE = "YOUR_MOPUB_PHONE_AD_UNIT_ID";
    public const string ALSANOR_NETWORK_MOPUB_AD_UNIT_TABLET = "YOUR_MOPUB_TABLET_AD_UNIT_ID";

    /// <summary>
    /// Each mapEnvTo* dictionary is indexed with CurrentEnvironment by the one property that reads
    /// it.
    /// </summary>
    private static Dictionary<Environment, String> mapEnvToGooglePaymentPublicKey =
        new Dictionary<Environment, string>
    {
        { Environment.CI, GOOGLE_PAYMENT_PUBLIC_KEY_CI },
        { Environment.STAGING, GOOGLE_PAYMENT_PUBLIC_KEY_STAGING },
        { Environment.PRODUCTION, GOOGLE_PAYMENT_PUBLIC_KEY_PRODUCTION }
    };

    private static Dictionary<Environment, string> mapEnvToId = new Dictionary<Environment, string>
    {
        { Environment.CI, ID_CI },
        { Environment.STAGING, ID_STAGING },
        { Environment.PRODUCTION, ID_PRODUCTION }
    };

    /// <summary>
    /// The inverse of mapEnvToId. Keep the two in step, otherwise setting CurrentEnvironment and
    /// reading it back can throw or return a different environment.
    /// </summary>
    private static Dictionary<string, Environment> mapIdToEnv = new Dictionary<string, Environment>
    {
        { ID_CI, Environment.CI },
        { ID_STAGING, Environment.STAGING },
        { ID_PRODUCTION, Environment.PRODUCTION }
    };

    private static Dictionary<Environment, String> mapEnvToBundleIdentifer = new Dictionary<Environment, string>
    {
        { Environment.CI, "net.example.bubbleisland2.ci" },
        { Environment.STAGING, "net.example.bubbleisland2.staging" },
        { Environment.PRODUCTION, "net.example.bubbleisland2" }
    };

    private static Dictionary<Environment, String> mapEnvToConfigPublicKey = new Dictionary<Environment, string>
    {
        { Environment.CI, PUBLIC_KEY_CI },
        { Environment.STAGING, PUBLIC_KEY_STAGING },
        { Environment.PRODUCTION, PUBLIC_KEY_PRODUCTION }
    };

    private static Dictionary<Environment, String> mapEnvToFacebookId = new Dictionary<Environment, string>
    {
        { Environment.CI, "YOUR_FACEBOOK_APP_ID_CI" },
        { Environment.STAGING, "YOUR_FACEBOOK_APP_ID_STAGING" },
        { Environment.PRODUCTION, "YOUR_FACEBOOK_APP_ID_PRODUCTION" }
    };

    /// <summary>
    /// Cache for the id. It is null until the first read or set, and an empty string also counts as
    /// unset, so it is reloaded.
    /// </summary>
    private static string _currentId = null;

    public static string GooglePaymentPublicKey
    {
        get
        {
            // Every lookup goes through CurrentEnvironment, so the first read of any of these
            // properties also triggers loading the id.
            return mapEnvToGooglePaymentPublicKey[CurrentEnvironment];
        }
    }

    public static string CurrentId
    {
        get
        {
            // When the resource is missing, Load falls back to ID_CI. When the resource text is
            // empty, the cache stays empty and every read loads again.
            if (string.IsNullOrEmpty(_currentId))
            {
                _currentId = SbsEnvironmentId.Load().id;
            }
            return _currentId;
        }
        private set
        {
            // The field is assigned first so that the CurrentId read passed to CreateAndSave
            // returns the new value instead of triggering a load.
            _currentId = value;
            SbsEnvironmentId.CreateAndSave(CurrentId);
        }
    }

    public static Environment CurrentEnvironment
    {
        get
        {
            // Throws KeyNotFoundException when the loaded id is none of the three ids, for example
            // when the resource text ends with a newline.
            return mapIdToEnv[CurrentId];
        }

        set
        {
            // Example: setting STAGING stores ID_STAGING, and a following read maps it back to
            // STAGING.
            CurrentId = mapEnvToId[value];
        }
    }

    public static string CurrentBundleIdentifier
    {
        get
        {
            return mapEnvToBundleIdentifer[CurrentEnvironment];
        }
    }

    public static string CurrentConfigPublicKey
    {
        get
        {
            return mapEnvToConfigPublicKey[CurrentEnvironment];
        }
    }

    public static string CurrentFacebookId
    {
        get
        {
            return mapEnvToFacebookId[CurrentEnvironment];
        }
    }
}
