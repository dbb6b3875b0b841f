using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine
{
    public class AndroidJavaClass : UnityEngine.AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public AndroidJavaClass() { }
    }
}

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public FieldType GetStatic<FieldType>(string fieldName) { throw new System.NotImplementedException(); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { throw new System.NotImplementedException(); }
    }
}

namespace UnityEngine
{
    public class AnimationCurve
    {
        public AnimationCurve() { }
        public int AddKey(UnityEngine.Keyframe key) { throw new System.NotImplementedException(); }
        public static UnityEngine.AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) { throw new System.NotImplementedException(); }
        public int length { get; }
        public UnityEngine.Keyframe this[int index] { get { throw new System.NotImplementedException(); } }
        public AnimationCurve(params UnityEngine.Keyframe[] keys) { }
    }
}

namespace UnityEngine
{
    public static class Application
    {
        public static bool CanStreamedLevelBeLoaded(string levelName) { throw new System.NotImplementedException(); }
        public static UnityEngine.SystemLanguage systemLanguage { get; }
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod) { throw new System.NotImplementedException(); }
        public static void OpenURL(string url) { throw new System.NotImplementedException(); }
        public static List<string> OpenedURLs = new List<string>();
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
    }
}

namespace UnityEngine
{
    public class AsyncOperation : UnityEngine.YieldInstruction
    {
        public bool isDone { get; }
        public float progress { get; }
    }
}

namespace UnityEngine
{
    public class Behaviour : UnityEngine.Component
    {
    }
}

namespace UnityEngine
{
    public class BoxCollider : UnityEngine.Collider
    {
        public UnityEngine.Vector3 size { get; set; }
    }
}

namespace UnityEngine
{
    public class BoxCollider2D : UnityEngine.Collider2D
    {
        public UnityEngine.Vector2 offset { get; set; }
        public UnityEngine.Vector2 size { get; set; }
    }
}

namespace UnityEngine
{
    public class Collider : UnityEngine.Component
    {
        public bool enabled { get; set; }
    }
}

namespace UnityEngine
{
    public class Collider2D : UnityEngine.Behaviour
    {
    }
}

namespace UnityEngine
{
    public class Collision2D
    {
        public UnityEngine.ContactPoint2D[] contacts { get; }
    }
}

namespace UnityEngine
{
    public struct Color
    {
        public float a;
        public static UnityEngine.Color cyan { get; }
        public static UnityEngine.Color red { get; }
        public float r;
        public float g;
        public float b;
    }
}

namespace UnityEngine
{
    public class Component : UnityEngine.Object
    {
        public UnityEngine.GameObject gameObject { get; }
        public UnityEngine.Transform transform { get; }
        public T GetComponent<T>() { throw new System.NotImplementedException(); }
        public string tag { get; set; }
        public T[] GetComponentsInChildren<T>() { throw new System.NotImplementedException(); }
    }
}

namespace UnityEngine
{
    public struct ContactPoint2D
    {
        public UnityEngine.Collider2D otherCollider { get { return default; } }
        public UnityEngine.Collider2D collider { get { return default; } }
        public UnityEngine.Vector2 point { get { return default; } }
        public UnityEngine.Vector2 normal { get { return default; } }
    }
}

namespace UnityEngine
{
    public class Coroutine : UnityEngine.YieldInstruction
    {
    }
}

namespace UnityEngine
{
    public static class Debug
    {
        public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color) { throw new System.NotImplementedException(); }
        public static void Log(object message) { throw new System.NotImplementedException(); }
        public static void LogError(object message) { throw new System.NotImplementedException(); }
        public static void LogWarning(object message) { throw new System.NotImplementedException(); }
        public static void LogErrorFormat(string format, params object[] args) { throw new System.NotImplementedException(); }
        public static void LogFormat(string format, params object[] args) { throw new System.NotImplementedException(); }
    }
}

namespace UnityEngine
{
    public class GameObject : UnityEngine.Object
    {
        public UnityEngine.Transform transform { get; }
        public void SetActive(bool value) { throw new System.NotImplementedException(); }
        public T AddComponent<T>() where T : UnityEngine.Component { throw new System.NotImplementedException(); }
        public int layer { get; set; }
        public T[] GetComponents<T>() { throw new System.NotImplementedException(); }
        public bool activeSelf { get; }
        public bool activeInHierarchy { get; }
        public T[] GetComponentsInChildren<T>() { throw new System.NotImplementedException(); }
        public T GetComponent<T>() { throw new System.NotImplementedException(); }
        public static UnityEngine.GameObject Find(string name) { throw new System.NotImplementedException(); }
        public GameObject() { }
        public GameObject(string name) { }
        public void SendMessage(string methodName, object value = null) { throw new System.NotImplementedException(); }
    }
}

namespace UnityEngine
{
    public static class Gizmos
    {
        public static void DrawWireCube(UnityEngine.Vector3 center, UnityEngine.Vector3 size) { throw new System.NotImplementedException(); }
        public static UnityEngine.Color color { get; set; }
    }
}

namespace UnityEngine
{
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine
{
    public class HideInInspector : Attribute
    {
        public HideInInspector() { }
    }
}

namespace UnityEngine
{
    public struct Keyframe
    {
        public Keyframe(float time, float value, float inTangent, float outTangent) : this() { }
        public float time { get { return default; } set { } }
        public float value { get { return default; } set { } }
        public float inTangent { get { return default; } set { } }
        public float outTangent { get { return default; } set { } }
        public Keyframe(float time, float value) : this() { }
    }
}

namespace UnityEngine
{
    public class Material : UnityEngine.Object
    {
        public UnityEngine.Vector2 mainTextureOffset { get; set; }
    }
}

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Abs(float f) { throw new System.NotImplementedException(); }
        public static float Lerp(float a, float b, float t) { throw new System.NotImplementedException(); }
        public static int Max(int a, int b) { throw new System.NotImplementedException(); }
        public static float Ceil(float f) { throw new System.NotImplementedException(); }
        public static float Max(float a, float b) { throw new System.NotImplementedException(); }
        public static int Min(int a, int b) { throw new System.NotImplementedException(); }
    }
}

namespace UnityEngine
{
    public class MeshRenderer : UnityEngine.Renderer
    {
    }
}

namespace UnityEngine
{
    public class MonoBehaviour : UnityEngine.Behaviour
    {
        public UnityEngine.Coroutine StartCoroutine(IEnumerator routine) { throw new System.NotImplementedException(); }
        public void StopCoroutine(UnityEngine.Coroutine routine) { throw new System.NotImplementedException(); }
        public UnityEngine.Coroutine StartCoroutine(string methodName) { throw new System.NotImplementedException(); }
    }
}

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        public static implicit operator bool(UnityEngine.Object o) { throw new System.NotImplementedException(); }
        public static T Instantiate<T>(T original) where T : UnityEngine.Object { throw new System.NotImplementedException(); }
        public static void Destroy(UnityEngine.Object obj) { throw new System.NotImplementedException(); }
    }
}

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static string Path { get; set; }
        public static bool HasKey(string key) { throw new System.NotImplementedException(); }
        public static string GetString(string key) { throw new System.NotImplementedException(); }
        public static string GetString(string key, string defaultValue) { throw new System.NotImplementedException(); }
        public static int GetInt(string key) { throw new System.NotImplementedException(); }
        public static void SetInt(string key, int value) { throw new System.NotImplementedException(); }
        public static void SetString(string key, string value) { throw new System.NotImplementedException(); }
        public static int GetInt(string key, int defaultValue) { throw new System.NotImplementedException(); }
        public static void DeleteKey(string key) { throw new System.NotImplementedException(); }
        public static void Save() { throw new System.NotImplementedException(); }
    }
}

namespace UnityEngine
{
    public struct Quaternion
    {
    }
}

namespace UnityEngine
{
    public static class Random
    {
        public static int Range(int min, int max) { throw new System.NotImplementedException(); }
    }
}

namespace UnityEngine
{
    public struct Rect
    {
    }
}

namespace UnityEngine
{
    public class Renderer : UnityEngine.Component
    {
        public UnityEngine.Material material { get; set; }
    }
}

namespace UnityEngine
{
    public static class Resources
    {
        public static UnityEngine.Object Load(string path) { throw new System.NotImplementedException(); }
    }
}

namespace UnityEngine
{
    public class Rigidbody2D : UnityEngine.Component
    {
        public UnityEngine.Vector2 velocity { get; set; }
    }
}

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
        public SerializeField() { }
    }
}

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; }
    }
}

namespace UnityEngine
{
    public enum SystemLanguage
    {
        None
    }
}

namespace UnityEngine
{
    public class TextAsset : UnityEngine.Object
    {
        public TextAsset() { }
        public string text { get; }
    }
}

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; }
        public static float fixedDeltaTime { get; }
        public static float deltaTime { get; }
    }
}

namespace UnityEngine
{
    public class Transform : UnityEngine.Component, System.Collections.IEnumerable
    {
        public IEnumerator GetEnumerator() { throw new System.NotImplementedException(); }
        public UnityEngine.Vector3 localPosition { get; set; }
        public UnityEngine.Vector3 position { get; set; }
        public UnityEngine.Quaternion rotation { get; set; }
        public UnityEngine.Transform parent { get; set; }
    }
}

namespace UnityEngine
{
    public struct Vector2
    {
        public Vector2(float x, float y) : this() { }
        public static implicit operator UnityEngine.Vector3(UnityEngine.Vector2 v) { throw new System.NotImplementedException(); }
        public float x;
        public float y;
        public static float Distance(UnityEngine.Vector2 a, UnityEngine.Vector2 b) { throw new System.NotImplementedException(); }
        public static implicit operator UnityEngine.Vector2(UnityEngine.Vector3 v) { throw new System.NotImplementedException(); }
        public static UnityEngine.Vector2 operator +(UnityEngine.Vector2 a, UnityEngine.Vector2 b) { throw new System.NotImplementedException(); }
    }
}

namespace UnityEngine
{
    public struct Vector3
    {
        public float z;
        public Vector3(float x, float y, float z) : this() { }
        public float x;
        public float y;
        public Vector3(float x, float y) : this() { }
        public static UnityEngine.Vector3 zero { get; }
        public static UnityEngine.Vector3 operator +(UnityEngine.Vector3 a, UnityEngine.Vector3 b) { throw new System.NotImplementedException(); }
        public static UnityEngine.Vector3 operator *(UnityEngine.Vector3 a, float d) { throw new System.NotImplementedException(); }
        public static UnityEngine.Vector3 one { get; }
    }
}

namespace UnityEngine
{
    public class WaitForFixedUpdate : UnityEngine.YieldInstruction
    {
        public WaitForFixedUpdate() { }
    }
}

namespace UnityEngine
{
    public class WaitForSeconds : UnityEngine.YieldInstruction
    {
        public WaitForSeconds(float seconds) { }
        public WaitForSeconds() { }
    }
}

namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}


namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static void Step(float deltaTime = 0.02f) { throw new System.NotImplementedException(); }
        public static void Run(float seconds) { throw new System.NotImplementedException(); }
        public static void Reset() { throw new System.NotImplementedException(); }
    }
}
