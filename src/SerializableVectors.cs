/*
 * Serializable mirrors of Unity's Vector2, Vector3 and Quaternion, with implicit conversions both
 * ways, so transforms can be stored in save data and copied back component by component. Each
 * conversion builds a new object, and ToString prints the components in parentheses.
 */
using System;
using UnityEngine;

[Serializable]
public class SerializableVector2 {
    public float x;
    public float y;

    public SerializableVector2(float x, float y) {
        this.x = x;
        this.y = y;
    }

    public static implicit operator Vector2(SerializableVector2 v) {
        return new Vector2(v.x, v.y);
    }

    public static implicit operator SerializableVector2(Vector2 q) {
        return new SerializableVector2(q.x, q.y);
    }

    public override string ToString() {
        // For x = 1 and y = 2 this gives "(1, 2)".
        return string.Format("({0}, {1})", x, y);
    }
}

[Serializable]
public class SerializableVector3 {
    public float x;
    public float y;
    public float z;

    public SerializableVector3(float x, float y, float z) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static implicit operator Vector3(SerializableVector3 v) {
        return new Vector3(v.x, v.y, v.z);
    }

    public static implicit operator SerializableVector3(Vector3 q) {
        // Vector3(1, 2, 3) becomes a new object with x = 1, y = 2 and z = 3.
        return new SerializableVector3(q.x, q.y, q.z);
    }

    public override string ToString() {
        return string.Format("({0}, {1}, {2})", x, y, z);
    }
}

[Serializable]
public class SerializableQuaternion {
    public float x;
    public float y;
    public float z;
    public float w;

    public SerializableQuaternion(float x, float y, float z, float w) {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static implicit operator Quaternion(SerializableQuaternion v) {
        // Copies the components as they are, without normalizing.
        return new Quaternion(v.x, v.y, v.z, v.w);
    }

    public static implicit operator SerializableQuaternion(Quaternion q) {
        return new SerializableQuaternion(q.x, q.y, q.z, q.w);
    }

    public override string ToString() {
        return string.Format("({0}, {1}, {2}, {3})", x, y, z, w);
    }
}
