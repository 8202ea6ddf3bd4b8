/*
 * Spawns a server and a client Twinkles, sets the radius (first argument) and lifetime (second
 * argument) on the server, and pushes each with a FixedUpdate sent by SendMessage. It then plays
 * on the server, delivers PlayClientRpc to the client by hand and prints the client's state.
 */
using System;
using UnityEngine;
using Varwin.Types.Twinkles_a7918ec63dc44fc59601dace3820310a;

Twinkles server = Host.Spawn();
server.Radius = float.Parse(args[0]);
server.gameObject.SendMessage("FixedUpdate");
Twinkles client = Host.Spawn(server);
server.ParticlesLifetime = float.Parse(args[1]);
server.gameObject.SendMessage("FixedUpdate");
server.Play();
client.gameObject.SendMessage("PlayClientRpc");
Console.WriteLine($"client radius {client.Radius}, lifetime {client.ParticlesLifetime}, playing {client.GetComponent<ParticleSystem>().isPlaying}");

public static class Host
{
    /// <summary>
    /// A null server makes the new object the server; otherwise it becomes a client that shares
    /// that server's network variables.
    /// </summary>
    public static Twinkles Spawn(Twinkles server = null)
    {
        GameObject gameObject = new();
        gameObject.AddComponent<ParticleSystem>();
        Twinkles twinkles = gameObject.AddComponent<Twinkles>();
        gameObject.AddComponent<NetworkTwinkles>().Spawn(server?.GetComponent<NetworkTwinkles>());
        return twinkles;
    }
}
