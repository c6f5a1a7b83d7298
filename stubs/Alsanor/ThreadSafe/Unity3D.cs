// Stands in for the Alsanor SDK thread-safe Unity access (Alsanor.ThreadSafe.Unity3D): main-thread setup and paths.
namespace Alsanor.ThreadSafe
{
    public static class Unity3D
    {
        public static void Init()
        {
            MainThread.Init();
        }

        public static class Paths
        {
            public static string ApplicationDataPath
            {
                get { return UnityEngine.Application.persistentDataPath; }
            }
        }
    }
}
