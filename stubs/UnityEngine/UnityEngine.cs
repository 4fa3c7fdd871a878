// A plain stand-in for the Unity engine, written from the scripts' calls: only the members that
// they and the example host use. No gravity, colliders or rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z){
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b){
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public override string ToString(){
            return $"({x:F2}, {y:F2}, {z:F2})";
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class GameObject
    {
        /// <summary>
        /// Any string can be set as tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project.
        /// </summary>
        public string name, tag;
        public Transform transform = new Transform();
        List<Component> components = new List<Component>();

        public GameObject(string name){
            this.name = name;
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value){
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new(){
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>(){
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the method on every component that has it, private ones included, as the engine does.
        public void SendMessage(string methodName, object value = null){
            // When no component has the method this does nothing, whereas Unity by default logs an
            // error for a message with no receiver.
            foreach (var component in components){
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message){
            Console.WriteLine(message);
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force){
            float scale = (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime) / mass;
            velocity = velocity + new Vector3(x * scale, y * scale, z * scale);
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime => timeScale > 0 ? fixedDeltaTime : 0f;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        // Filled by the host: keys held down, and keys that went down this frame.
        public static HashSet<string> heldKeys = new HashSet<string>();
        public static HashSet<string> keysDown = new HashSet<string>();

        public static bool GetKey(string name){
            return heldKeys.Contains(name);
        }

        public static bool GetKeyDown(string name){
            return keysDown.Contains(name);
        }

        public static bool GetKeyDown(KeyCode key){
            return GetKeyDown(key.ToString().ToLowerInvariant());
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit(){
            quitting?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static Scene activeScene;
        // Simplified: the host builds the scene when this is raised.
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene(){
            return activeScene;
        }

        /// <summary>
        /// Unity finishes LoadScene in the next frame; this stub switches scene and raises
        /// sceneLoaded before returning.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex){
            activeScene = new Scene { buildIndex = sceneBuildIndex };
            sceneLoaded?.Invoke(activeScene);
        }
    }
}
