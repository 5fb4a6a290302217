// Stand-in for the game engine's transform hierarchy (UnityEngine.Transform, RectTransform):
// local and world position, rotation and scale, with children following their parent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;

        internal Vector3 LocalToWorld(Vector3 point)
        {
            var p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent == null ? p : parent.LocalToWorld(p);
        }

        internal Vector3 WorldToLocal(Vector3 point)
        {
            var p = Quaternion.Inverse(localRotation) * ((parent == null ? point : parent.WorldToLocal(point)) - localPosition);
            return Divide(p, localScale);
        }

        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.LocalToWorld(localPosition);
            set => localPosition = parent == null ? value : parent.WorldToLocal(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        /// <summary>
        /// eulerAngles can only be read here; Unity's can also be set.
        /// </summary>
        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 up => rotation * Vector3.up;

        /// <summary>Setting it turns the object so that its x axis points along the value.</summary>
        public Vector3 right
        {
            get => rotation * Vector3.right;
            set
            {
                var d = value.normalized;
                if (d.magnitude == 0) rotation = Quaternion.identity;
                else if (d.x < -0.9999f) rotation = new Quaternion(0, 1, 0, 0);
                else
                {
                    var q = new Quaternion(0, -d.z, d.y, 1 + d.x);
                    float n = MathF.Sqrt(q.y * q.y + q.z * q.z + q.w * q.w);
                    rotation = new Quaternion(0, q.y / n, q.z / n, q.w / n);
                }
            }
        }

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        /// <summary>Keeps the world pose; null makes a root.</summary>
        public void SetParent(Transform p)
        {
            var pos = position;
            var rot = rotation;
            var scale = lossyScale;
            Attach(p);
            rotation = rot;
            localScale = p == null ? scale : Divide(scale, p.lossyScale);
            position = pos;
        }

        internal void Attach(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        /// <summary>
        /// anchoredPosition is just the local x and y here; Unity measures it from the anchors, so
        /// it differs from localPosition unless the anchors sit on the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
