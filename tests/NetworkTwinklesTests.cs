/*
 * Each test builds a server and a client with Host.Spawn, pushes server values with FixedUpdate
 * sent by SendMessage, delivers RPC methods by name and checks the client's state. The first test
 * expects a lifetime of 0.0005 to leave the client at 0, and expects nothing to arrive after the
 * client's OnDestroy. The second expects Play to raise PlayCalled once and to start the client's
 * particles.
 */
using UnityEngine;
using Varwin.Types.Twinkles_a7918ec63dc44fc59601dace3820310a;
using Xunit;

public class NetworkTwinklesTests
{
    [Fact]
    public void ServerValuesReachClientBeyondToleranceUntilDestroyed()
    {
        Twinkles server = Host.Spawn();
        server.Radius = 1.5f;
        server.gameObject.SendMessage("FixedUpdate");
        // The client shares the server's network variables from spawn, so the 1.5 pushed earlier
        // must reach it without another FixedUpdate.
        Twinkles client = Host.Spawn(server);
        Assert.Equal(1.5f, client.Radius);

        server.ParticlesLifetime = 0.0005f;
        server.gameObject.SendMessage("FixedUpdate");
        Assert.Equal(0f, client.ParticlesLifetime);

        server.ParticlesLifetime = 2f;
        server.gameObject.SendMessage("FixedUpdate");
        Assert.Equal(2f, client.ParticlesLifetime);

        // Called by hand, since nothing calls OnDestroy here; after it, the 3 pushed next must
        // leave the client at 2.
        client.GetComponent<NetworkTwinkles>().OnDestroy();
        server.ParticlesLifetime = 3f;
        server.gameObject.SendMessage("FixedUpdate");
        Assert.Equal(2f, client.ParticlesLifetime);
    }

    [Fact]
    public void PlayAndStopReachClientButNotBackToServer()
    {
        Twinkles server = Host.Spawn();
        Twinkles client = Host.Spawn(server);
        int played = 0;
        server.PlayCalled += () => played++;

        server.Play();
        // Sent to the server too, so a PlayClientRpc that ran Play there again would raise
        // PlayCalled a second time and make played 2.
        server.gameObject.SendMessage("PlayClientRpc");
        client.gameObject.SendMessage("PlayClientRpc");
        Assert.Equal(1, played);
        Assert.True(client.GetComponent<ParticleSystem>().isPlaying);

        client.gameObject.SendMessage("StopClientRpc");
        Assert.False(client.GetComponent<ParticleSystem>().isPlaying);
    }
}
