using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program as the host starts it, logged on to the server stand-in on a free port.
/// </summary>
public class Game : IDisposable
{
    public GameServer.Server Server;

    public Game(params string[] scenario)
        : this(null, scenario)
    {
    }

    /// <summary>
    /// handlers adds the test's own handlers before anything is received: the scenario comes with the
    /// region enter, and may be handled in the same frame.
    /// </summary>
    public Game(Action<NetManager> handlers, params string[] scenario)
    {
        Engine.Reset();
        Server = new GameServer.Server(0, scenario);
        Server.Log = System.IO.TextWriter.Null;
        Server.Start();
        if (handlers != null)
            handlers(UnitySingleton<NetManager>.Instance);
        new GameObject("App").AddComponent<App>();
        LoginInfo.ServerPort = Server.Port;
        Until(() => UnitySingleton<App>.Instance.InGame);
    }

    /// <summary>Runs frames until the condition holds (or fails after a few seconds).</summary>
    public void Until(Func<bool> condition)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!condition())
        {
            Assert.True(DateTime.Now < end, "timed out");
            Engine.Step();
            Thread.Sleep(1);
        }
    }

    public T Sent<T>() where T : class
    {
        T msg = null;
        Until(() => (msg = Received().OfType<T>().LastOrDefault()) != null);
        return msg;
    }

    public List<object> Received()
    {
        lock (Server.Received)
            return Server.Received.ToList();
    }

    public void Dispose()
    {
        Server.Stop();
        Engine.Reset();
    }
}
