/*
 * Holds a particle lifetime and radius and wraps the object's ParticleSystem, raising PlayCalled
 * or StopCalled after starting or stopping it.
 */
using System;
using UnityEngine;

namespace Varwin.Types.Twinkles_a7918ec63dc44fc59601dace3820310a
{
    public class Twinkles : MonoBehaviour
    {
        public float ParticlesLifetime { get; set; }

        public float Radius { get; set; }

        public event Action PlayCalled;

        public event Action StopCalled;

        public void Play()
        {
            // Throws if the object has no ParticleSystem, since GetComponent then gives null.
            GetComponent<ParticleSystem>().Play();
            PlayCalled?.Invoke();
        }

        public void Stop()
        {
            GetComponent<ParticleSystem>().Stop();
            StopCalled?.Invoke();
        }
    }
}
