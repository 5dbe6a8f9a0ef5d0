using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using MadLevelManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine and the game keep their state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs in a fresh load of the game's assemblies, as from a fresh start of the example,
/// and drives it with the example's commands or the calls that the host makes.
/// </summary>
public abstract class GameTest
{
    static readonly StringWriter output = new StringWriter();

    class FreshStart : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name)
        {
            return name.Name == "Game" || name.Name == "Example" ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
        }
    }

    /// <summary>
    /// Outside a fresh start, runs the calling test again in one and answers false; inside, starts
    /// the example and answers true.
    /// </summary>
    protected bool InFreshStart([CallerMemberName] string test = null)
    {
        if (AssemblyLoadContext.GetLoadContext(GetType().Assembly) == AssemblyLoadContext.Default)
        {
            Type type = new FreshStart().LoadFromAssemblyPath(GetType().Assembly.Location).GetType(GetType().FullName);
            type.GetMethod(test).Invoke(Activator.CreateInstance(type), BindingFlags.DoNotWrapExceptions, null, null, null);
            return false;
        }
        Console.SetOut(output);
        Program.Start();
        return true;
    }

    protected static string Output
    {
        get { return output.ToString(); }
    }

    protected static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    protected static GameObject Find(string name)
    {
        return Program.Find(name);
    }

    protected static int Count(string name)
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().Count(go => go.name == name);
    }

    protected static void Play(string level)
    {
        MadLevel.LoadLevelByName(level);
        Run("wait 0.02");
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(System.Numerics.Vector3.Distance(expected, actual) < 0.01f, $"expected {(System.Numerics.Vector3)expected}, got {(System.Numerics.Vector3)actual}");
    }
}
