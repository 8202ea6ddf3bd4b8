/*
 * Keeps a Twinkles component's particle lifetime and radius, and its play and stop calls, in step
 * from the server to clients over Netcode. On spawn the server fills two network variables from
 * its component and turns the component's play and stop events into client RPCs. Clients copy the
 * variables into their own component and apply later changes. Each physics step the server checks
 * its component and sends any values that have moved.
 */
using Unity.Netcode;
using UnityEngine;

namespace Varwin.Types.Twinkles_a7918ec63dc44fc59601dace3820310a
{
    public class NetworkTwinkles : NetworkBehaviour
    {
        public NetworkVariable<float> ParticlesLifetime = new();
        public NetworkVariable<float> Radius = new();
        private Twinkles targetBehaviour;
        
        public override void OnNetworkSpawn()
        {
            targetBehaviour = GetComponent<Twinkles>();

            if (IsServer)
            {
                // The server fills the variables before clients read them, so clients receive
                // these values in the spawn sync.
                ParticlesLifetime.Value = targetBehaviour.ParticlesLifetime;
                Radius.Value = targetBehaviour.Radius;
                
                targetBehaviour.PlayCalled += OnPlayCalled;
                targetBehaviour.StopCalled += OnStopCalled;
            }
            else
            {
                // Only clients apply the spawned values and later changes; the server is the source
                // of these values and must not have them written back.
                ParticlesLifetime.OnValueChanged += OnParticlesLifetimeChanged;
                Radius.OnValueChanged += OnRadiusChanged;
                // OnValueChanged fires only for later changes, so the values already received at
                // spawn are applied once here.
                targetBehaviour.ParticlesLifetime = ParticlesLifetime.Value;
                targetBehaviour.Radius = Radius.Value;
            }
        }

        private void OnStopCalled()
        {
            StopClientRpc();
        }

        private void OnPlayCalled()
        {
            PlayClientRpc();
        }

        [ClientRpc]
        private void PlayClientRpc()
        {
            // A host is both server and client and also runs the RPC. Its component already played
            // locally and raised the event, so it returns here.
            if (IsServer)
            {
                return;
            }

            targetBehaviour.Play();
        }
        
        [ClientRpc]
        private void StopClientRpc()
        {
            if (IsServer)
            {
                return;
            }

            targetBehaviour.Stop();
        }

        private void OnRadiusChanged(float previousValue, float newValue)
        {
            targetBehaviour.Radius = newValue;
        }

        private void OnParticlesLifetimeChanged(float oldValue, float newValue)
        {
            targetBehaviour.ParticlesLifetime = newValue;
        }

        private void FixedUpdate()
        {
            if (!IsServer)
            {
                return;
            }

            // The 0.001 tolerance skips tiny float drift: 2.0 against 2.0005 is not sent, but 2.0
            // against 2.01 is.
            if (Mathf.Abs(ParticlesLifetime.Value - targetBehaviour.ParticlesLifetime) > 0.001f)
            {
                ParticlesLifetime.Value = targetBehaviour.ParticlesLifetime;
            }
            
            if (Mathf.Abs(targetBehaviour.Radius - Radius.Value) > 0.001f)
            {
                Radius.Value = targetBehaviour.Radius;
            }
        }

        public override void OnDestroy()
        {
            // Mirrors the branch in OnNetworkSpawn, so each side removes only the handlers it
            // added.
            if (IsServer)
            {
                targetBehaviour.PlayCalled -= OnPlayCalled;
                targetBehaviour.StopCalled -= OnStopCalled;
            }
            else
            {
                ParticlesLifetime.OnValueChanged -= OnParticlesLifetimeChanged;
                Radius.OnValueChanged -= OnRadiusChanged;
            }
        }
    }
}
