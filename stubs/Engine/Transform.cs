// Stand-in for Unity's Transform: the hierarchy and a 2D pose (position, z rotation, scale), with
// world values composed from the parents as the engine does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 localPos;
        Vector3 localEuler;
        Vector3 scale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position, scaleNow = lossyScale;
            float z = WorldZ;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                // Only the z angle is carried over into world space; x and y stay local, while
                // Unity keeps the whole world rotation.
                localEuler.z = z - (newParent != null ? newParent.WorldZ : 0f);
                Vector3 ps = newParent != null ? newParent.lossyScale : Vector3.one;
                scale = new Vector3(Div(scaleNow.x, ps.x), Div(scaleNow.y, ps.y), Div(scaleNow.z, ps.z));
            }
            if (wasActive != gameObject.activeInHierarchy) Engine.RefreshTree(gameObject);
        }

        internal void SetParentRaw(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
        }

        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        internal float WorldZ { get { return localEuler.z + (parentTransform != null ? parentTransform.WorldZ : 0f); } }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector2 r = Rotate2(new Vector2(p.x * s.x, p.y * s.y), WorldZ);
            Vector3 o = position;
            return new Vector3(o.x + r.x, o.y + r.y, o.z + p.z * s.z);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 o = position, s = lossyScale;
            Vector2 r = Rotate2(new Vector2(p.x - o.x, p.y - o.y), -WorldZ);
            return new Vector3(Div(r.x, s.x), Div(r.y, s.y), Div(p.z - o.z, s.z));
        }

        internal static Vector2 Rotate2(Vector2 v, float degrees)
        {
            float a = degrees * Mathf.Deg2Rad, c = Mathf.Cos(a), s = Mathf.Sin(a);
            return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
        }

        public Vector3 localScale { get { return scale; } set { scale = value; } }

        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null) return scale;
                Vector3 p = parentTransform.lossyScale;
                return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
            }
        }

        public Vector3 localEulerAngles
        {
            get { return new Vector3(Norm(localEuler.x), Norm(localEuler.y), Norm(localEuler.z)); }
            set { localEuler = value; }
        }

        public Vector3 eulerAngles
        {
            // Only z is composed from the parents, and x and y are the local angles, while Unity
            // composes all three.
            get { return new Vector3(Norm(localEuler.x), Norm(localEuler.y), Norm(WorldZ)); }
            set { localEuler = new Vector3(value.x, value.y, value.z - (parentTransform != null ? parentTransform.WorldZ : 0f)); }
        }

        static float Norm(float a)
        {
            a %= 360f;
            if (a < 0) a += 360f;
            return a >= 360f ? 0f : a;
        }

        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }

        public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } set { localEulerAngles = value.eulerAngles; } }

        /// <summary>
        /// Only the z part of the axis is used, so this turns about z alone, unlike Unity, which
        /// rotates about the full 3D axis.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) { localEuler.z += axis.z * angle; }

        /// <summary>
        /// The x and y angles are dropped here, while Unity applies all three.
        /// </summary>
        public void Rotate(Vector3 eulers) { localEuler.z += eulers.z; }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public int GetSiblingIndex()
        {
            return parentTransform != null ? parentTransform.children.IndexOf(this) : Engine.Scene.Where(g => g.transform.parent == null).ToList().IndexOf(gameObject);
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
