using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Runs a static scenario in a load context of its own, so that each test starts the program
    /// afresh: the game, its stand-ins and the server keep their state in statics, as a player's
    /// process does.
    /// </summary>
    public static class Isolated
    {

        public static void Run(Action scenario)
        {
            var context = new FreshContext(scenario.Method.Name);
            var own = context.LoadFromAssemblyPath(typeof(Isolated).Assembly.Location);
            var method = own.GetType(scenario.Method.DeclaringType.FullName)
                .GetMethod(scenario.Method.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            var data = Directory.CreateTempSubdirectory("game-test-");
            Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", data.FullName);
            try
            {
                method.Invoke(null, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            finally
            {
                data.Delete(true);
            }
        }

        private sealed class FreshContext : AssemblyLoadContext
        {
            private static readonly string[] Fresh = { "Game", "Stubs", "GameServer", "Player", "Newtonsoft.Json" };

            public FreshContext(string name) : base(name)
            {
            }

            protected override Assembly Load(AssemblyName name)
            {
                var path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return Array.IndexOf(Fresh, name.Name) >= 0 && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }
    }
}
