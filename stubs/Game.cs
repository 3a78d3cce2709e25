// Stand-in for the game: characters, hit data, and networking over TCP that runs in ZNet.Update().
using System.Net;
using System.Net.Sockets;

public class Character
{
    public float m_health = 100;

    public virtual bool IsPlayer() => false;

    public void ApplyDamage(HitData hit) => m_health -= hit.GetTotalDamage();

    /// <summary>
    /// Only null counts as false here; Unity's bool operator also gives false for a destroyed
    /// object.
    /// </summary>
    public static implicit operator bool(Character character) => character is not null;
}

public class Player : Character
{
    public override bool IsPlayer() => true;
}

public class HitData
{
    public struct DamageTypes
    {
        public float m_damage, m_blunt, m_slash, m_pierce, m_chop, m_pickaxe, m_fire, m_frost, m_lightning, m_poison, m_spirit;
    }

    public DamageTypes m_damage;
    private Character attacker;

    public void SetAttacker(Character character) => attacker = character;
    public Character GetAttacker() => attacker;

    public float GetTotalDamage() => typeof(DamageTypes).GetFields().Sum(field => (float)field.GetValue(m_damage));
}

public class ZPackage
{
    private readonly MemoryStream stream = new();

    public ZPackage() { }
    public ZPackage(byte[] data) => stream = new(data);

    public void Write(string value) => new BinaryWriter(stream).Write(value);
    public string ReadString() => new BinaryReader(stream).ReadString();
    public int GetPos() => (int)stream.Position;
    public int Size() => (int)stream.Length;
    public byte[] GetArray() => stream.ToArray();
}

public class ZRpc(Socket socket)
{
    public readonly Socket m_socket = socket;
    private readonly NetworkStream stream = new(socket);
    private readonly Dictionary<string, Action<ZPackage>> methods = new();

    public void Register<T>(string name, Action<ZRpc, T> method) => methods[name] = package => method(this, (T)(object)package);

    /// <summary>
    /// Only the first parameter is sent, and it must be a ZPackage; Valheim's ZRpc serializes each
    /// parameter.
    /// </summary>
    public void Invoke(string name, params object[] parameters)
    {
        byte[] data = ((ZPackage)parameters[0]).GetArray();
        BinaryWriter writer = new(stream);
        writer.Write(name);
        writer.Write(data.Length);
        writer.Write(data);
    }

    public void Update()
    {
        BinaryReader reader = new(stream);
        while (m_socket.Connected && m_socket.Available > 0)
        {
            string name = reader.ReadString();
            byte[] data = reader.ReadBytes(reader.ReadInt32());
            methods.GetValueOrDefault(name)?.Invoke(new(data));
        }
    }
}

public class ZNetPeer(Socket socket)
{
    public readonly ZRpc m_rpc = new(socket);
}

public class ZNet
{
    public static ZNet instance;
    public readonly List<ZNetPeer> m_peers = new();
    private readonly TcpListener listener;

    public ZNet(int port)
    {
        instance = this;
        listener = new(IPAddress.Loopback, port);
        listener.Start();
    }

    public ZNet(string host, int port)
    {
        instance = this;
        OnNewConnection(new(new TcpClient(host, port).Client));
    }

    public bool IsServer() => listener != null;

    public void OnNewConnection(ZNetPeer peer) => m_peers.Add(peer);

    public void Disconnect(ZNetPeer peer)
    {
        peer.m_rpc.m_socket.Close();
        m_peers.Remove(peer);
    }

    public void Update()
    {
        while (listener?.Pending() == true) OnNewConnection(new(listener.AcceptSocket()));
        foreach (ZNetPeer peer in m_peers.ToArray()) peer.m_rpc.Update();
    }
}
