// Part of the plain stand-in for the Unity engine (headless): position, scale, z-rotation and place in the object tree.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] Transform parentTransform;
        Vector3 localPos;
        Vector3 scale = Vector3.one;
        Vector3 localEuler;

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 localEulerAngles { get { return localEuler; } set { localEuler = value; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles
        {
            // World x and y angles are the local ones in this stub, without the parent's rotation,
            // unlike Unity.
            get { return new Vector3(localEuler.x, localEuler.y, Wrap(localEuler.z + ParentAngle())); }
            set { localEuler = new Vector3(value.x, value.y, Wrap(value.z - ParentAngle())); }
        }

        float ParentAngle() { return parentTransform == null ? 0f : parentTransform.eulerAngles.z; }

        static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

        internal Vector3 lossyScale
        {
            get
            {
                var s = scale;
                for (var p = parentTransform; p != null; p = p.parentTransform)
                    s = new Vector3(s.x * p.scale.x, s.y * p.scale.y, s.z * p.scale.z);
                return s;
            }
        }

        static Vector3 RotateZ(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180.0, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        // local space of this transform -> world space
        internal Vector3 TransformPoint(Vector3 p)
        {
            // Only the z angle turns points here; x and y Euler angles are stored but never
            // rotate, unlike Unity, which applies the full rotation.
            var inParent = localPos + RotateZ(new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z), localEuler.z);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            var p = parentTransform == null ? position : parentTransform.InverseTransformPoint(position);
            p = RotateZ(p - localPos, -localEuler.z);
            return new Vector3(Div(p.x, scale.x), Div(p.y, scale.y), Div(p.z, scale.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == this) return;
            Vector3 worldPos = position, worldScale = lossyScale;
            float worldAngle = eulerAngles.z;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPos;
                var ps = parent == null ? Vector3.one : parent.lossyScale;
                scale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
                localEuler = new Vector3(localEuler.x, localEuler.y, Wrap(worldAngle - ParentAngle()));
            }
            if (gameObject != null) Lifecycle.RefreshTree(gameObject);
        }

        internal void AttachRaw(Transform parent)
        {
            parentTransform = parent;
            parent.children.Add(this);
        }

        internal void Detach()
        {
            parentTransform?.children.Remove(this);
            parentTransform = null;
        }

        public Transform GetChild(int index) { return children[index]; }

        public Transform FindChild(string name) { return Find(name); }

        // Finds a direct child by name (inactive ones too); a name with '/' is a path.
        internal Transform Find(string name)
        {
            Transform t = this;
            foreach (var part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetAsFirstSibling() { SetSibling(0); }

        public void SetAsLastSibling() { SetSibling(int.MaxValue); }

        void SetSibling(int index)
        {
            // A root transform keeps its place in this stub, unlike Unity, which reorders root
            // objects in the scene.
            if (parentTransform == null) return;
            var list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Min(index, list.Count), this);
        }

        // Moves along the transform's own axes (Space.Self), as the engine does by default.
        public void Translate(Vector3 translation) { position = position + RotateZ(translation, eulerAngles.z); }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        // Only rotation about the z axis is kept.
        public void Rotate(Vector3 axis, float angle)
        {
            localEuler = new Vector3(localEuler.x, localEuler.y, Wrap(localEuler.z + angle * axis.z / Math.Max(axis.magnitude, 1e-6f)));
        }

        // Enumerates a snapshot, so children may be destroyed or moved while iterating.
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
