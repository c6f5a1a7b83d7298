using System;
using System.Diagnostics;
using System.IO;

namespace Game.Tests
{
    /// <summary>Starts the game as the host does, in its own process and save folder, fed with input lines.</summary>
    public sealed class HostRun
    {
        public string SaveFolder { get; } = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        /// <summary>The device language (a UnityEngine.SystemLanguage name), English when not set.</summary>
        public string Language { get; set; }

        public string Run(params string[] lines)
        {
            var script = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(script, lines);
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.ArgumentList.Add(typeof(Host.Program).Assembly.Location);
            start.ArgumentList.Add("--save");
            start.ArgumentList.Add(SaveFolder);
            if (Language != null)
            {
                start.ArgumentList.Add("--language");
                start.ArgumentList.Add(Language);
            }
            start.ArgumentList.Add(script);
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit(360000))
                {
                    process.Kill(true);
                    Xunit.Assert.Fail("the game did not end within 6 minutes");
                }
                File.Delete(script);
                return output.Result + error.Result;
            }
        }

        /// <summary>
        /// Starts the game in this process as the host does, on an engine cleared of what an earlier in-process
        /// start left, and returns the first context's binder.
        /// </summary>
        public static strange.extensions.injector.api.ICrossContextInjectionBinder LaunchInProcess(string name)
        {
            ClearEngine();
            UnityEngine.Engine.Configure(AppContext.BaseDirectory, Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N")));
            UnityEngine.Engine.SceneBuilder = Host.SceneTable.Build;
            UnityEngine.Engine.PrefabBuilder = Host.SceneTable.BuildPrefab;
            Host.SceneTable.Build("Launcher");
            UnityEngine.Engine.RunUntilIdle();
            return strange.extensions.context.impl.Context.firstContext.injectionBinder;
        }

        /// <summary>
        /// Destroys what an earlier in-process test left running (its objects and their coroutines, a level that
        /// paused the game) and the first context, and sets the time scale back to its start value.
        /// </summary>
        public static void ClearEngine()
        {
            foreach (var go in UnityEngine.Engine.AllGameObjects())
            {
                UnityEngine.Object.DestroyImmediate(go);
            }
            strange.extensions.context.impl.Context.firstContext = null;
            UnityEngine.Time.timeScale = 1f;
        }

        /// <summary>Asserts that the texts appear in the output in this order, and returns the output.</summary>
        public static void InOrder(string output, params string[] texts)
        {
            int at = 0;
            foreach (var text in texts)
            {
                int found = output.IndexOf(text, at, StringComparison.Ordinal);
                Xunit.Assert.True(found >= 0, "missing in order: \"" + text + "\"\n--- output ---\n" + output);
                at = found + text.Length;
            }
        }
    }
}
