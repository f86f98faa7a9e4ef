// Stand-in for Unity's vector, colour and math types (not Unity): the members that the game's scripts call.
using System;

namespace UnityEngine;

public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } }

public struct Vector4 { public float x, y, z, w; public Vector4(float x, float y, float z, float w) { (this.x, this.y, this.z, this.w) = (x, y, z, w); } }

public struct Color { public float r, g, b, a; public Color(float r, float g, float b, float a) { (this.r, this.g, this.b, this.a) = (r, g, b, a); } }

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 down => new Vector3(0, -1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);

    public float this[int i]
    {
        // Any index other than 0 or 1 reads z, unlike Unity, which throws for indexes outside 0 to
        // 2.
        get => i == 0 ? x : i == 1 ? y : z;
        set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
    }

    public float magnitude => MathF.Sqrt(Dot(this, this));
    /// <summary>
    /// A zero vector becomes NaN here, while Unity sets it to zero.
    /// </summary>
    public void Normalize() => this = this / magnitude;
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    public static Vector3 operator *(float f, Vector3 a) => a * f;
    public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public static class Mathf
{
    public const float Deg2Rad = MathF.PI / 180f, Rad2Deg = 180f / MathF.PI;
    public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
}
