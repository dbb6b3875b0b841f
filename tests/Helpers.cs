using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Test helpers: a fresh scene and prefs file per test, and the inspector's part (serialized fields set by name).
/// </summary>
static class Helpers
{
    public static void NewScene()
    {
        PlayerLoop.Reset();
        PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "prefs-" + Path.GetRandomFileName());
    }

    /// <summary>Sets a field (private ones and those of base classes too), as the inspector does.</summary>
    public static T Set<T>(this T target, string field, object value)
    {
        FindField(target.GetType(), field).SetValue(target, value);
        return target;
    }

    public static object Get(this object target, string field)
    {
        return FindField(target.GetType(), field).GetValue(target);
    }

    static FieldInfo FindField(System.Type type, string field)
    {
        for (var t = type; t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new System.MissingFieldException(type.Name, field);
    }
}
