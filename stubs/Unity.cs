// Stands in for the Unity engine and Netcode, in one process: only what the project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        private readonly List<Component> components = new();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new() { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// This stub finds only nonpublic instance methods and skips a missing one silently, unlike
        /// Unity, which also reaches public methods and by default logs an error when no component
        /// has the method.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public static class Mathf
    {
        public static float Abs(float value)
        {
            return Math.Abs(value);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}

namespace Unity.Netcode
{
    public class ClientRpcAttribute : Attribute
    {
    }

    public class NetworkVariable<T>
    {
        private T value;

        public Action<T, T> OnValueChanged;

        public T Value
        {
            get
            {
                return value;
            }
            set
            {
                T previousValue = this.value;
                this.value = value;
                OnValueChanged?.Invoke(previousValue, value);
            }
        }
    }

    public class NetworkBehaviour : UnityEngine.MonoBehaviour
    {
        public bool IsServer { get; private set; }

        public virtual void OnNetworkSpawn()
        {
        }

        /// <summary>
        /// Unity calls OnDestroy when the object is destroyed; nothing in this stub does.
        /// </summary>
        public virtual void OnDestroy()
        {
        }

        public void Spawn(NetworkBehaviour server = null)
        {
            IsServer = server == null;
            foreach (FieldInfo field in GetType().GetFields())
            {
                // Sharing the server's variables stands in for replication.
                if (!IsServer && field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(NetworkVariable<>))
                {
                    field.SetValue(this, field.GetValue(server));
                }
            }

            OnNetworkSpawn();
        }
    }
}
