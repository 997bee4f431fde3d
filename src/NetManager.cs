using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The connection to the game server: each message goes out as an int length and its bytes, and
/// each frame that comes in is decoded into its MSGS2C class on the main thread and handed to the
/// handlers added for that class or a class it derives from.
/// </summary>
public class NetManager : UnitySingleton<NetManager>
{
    /// <summary>The quest handed in at an NPC (UINPCTalk), kept for the server's answer.</summary>
    public int n_gid, n_qid, n_npcid;

    GameNet gameNet = new GameNet();
    Dictionary<Type, List<Delegate>> handlers = new Dictionary<Type, List<Delegate>>();

    /// <summary>The seven-day welfare has a reward waiting (its messages are not in the build).</summary>
    public static bool HaveSevenDayRedTip = false;

    public GameNet GetGameNet()
    {
        return gameNet;
    }

    /// <summary>Sends a request through the game connection.</summary>
    public void SendMsg<T>(T msg)
    {
        gameNet.Send(MySerializer.Serialize(msg));
    }

    /// <summary>Gets on or off the mount.</summary>
    public void SendRideStateChange()
    {
        SendMsg(new MSGC2S_RIDES_STATE_CHANGE());
    }

    public void SendMsg<T>() where T : new()
    {
        SendMsg(new T());
    }

    public void AddHandler<T>(Action<T> handler)
    {
        List<Delegate> list;
        if (!handlers.TryGetValue(typeof(T), out list))
            handlers[typeof(T)] = list = new List<Delegate>();
        list.Add(handler);
    }

    public void RemoveHandler<T>(Action<T> handler)
    {
        List<Delegate> list;
        if (handlers.TryGetValue(typeof(T), out list))
            list.Remove(handler);
    }

    bool hold;

    /// <summary>
    /// Leaves the frames still waiting to the next frame (a handler that changes the scene calls it,
    /// as the scene loads before the messages that follow are handled).
    /// </summary>
    public void HoldUntilNextFrame()
    {
        hold = true;
    }

    void Update()
    {
        byte[] frame;
        hold = false;
        while (!hold && gameNet.TryReceive(out frame))
            Dispatch(frame);
        hold = false;
    }

    public void Dispatch(byte[] frame)
    {
        object msg = MySerializer.Decode(frame, "MSGS2C_");
        if (msg == null)
        {
            Debug.LogWarning("net: unknown message " + (frame.Length > 1 ? frame[0] + "/" + frame[1] : "?"));
            return;
        }
        for (Type t = msg.GetType(); t != null; t = t.BaseType)
        {
            List<Delegate> list;
            if (handlers.TryGetValue(t, out list))
            {
                foreach (Delegate d in list.ToArray())
                    d.DynamicInvoke(msg);
            }
        }
    }

    void OnDestroy()
    {
        gameNet.Close();
    }
}

public class GameNet
{
    TcpClient client;
    NetworkStream stream;
    readonly Queue<byte[]> received = new Queue<byte[]>();

    /// <summary>When a message last went out or came in.</summary>
    public DateTime LastActivity = DateTime.Now;

    public bool IsConnected
    {
        get { return client != null && client.Connected; }
    }

    /// <summary>Frames received and not yet handled, or still on their way in.</summary>
    public bool Busy
    {
        get
        {
            lock (received)
                return received.Count > 0 || (stream != null && client.Connected && client.Available > 0);
        }
    }

    public void Connect(string host, int port)
    {
        Close();
        client = new TcpClient();
        client.Connect(host, port);
        client.NoDelay = true;
        stream = client.GetStream();
        NetworkStream s = stream;
        new Thread(() => ReceiveLoop(s)) { IsBackground = true }.Start();
    }

    public void Send(byte[] data)
    {
        if (stream == null)
        {
            Debug.LogWarning("net: not connected, message dropped");
            return;
        }
        byte[] frame = new byte[4 + data.Length];
        BitConverter.GetBytes(data.Length).CopyTo(frame, 0);
        data.CopyTo(frame, 4);
        stream.Write(frame, 0, frame.Length);
        LastActivity = DateTime.Now;
    }

    public bool TryReceive(out byte[] frame)
    {
        lock (received)
        {
            frame = received.Count > 0 ? received.Dequeue() : null;
            return frame != null;
        }
    }

    void ReceiveLoop(NetworkStream s)
    {
        try
        {
            var reader = new BinaryReader(s);
            while (true)
            {
                byte[] frame = reader.ReadBytes(reader.ReadInt32());
                lock (received)
                    received.Enqueue(frame);
                LastActivity = DateTime.Now;
            }
        }
        catch (Exception)
        {
        }
    }

    public void Close()
    {
        if (client != null)
            client.Close();
        client = null;
        stream = null;
    }
}
