// Stand-in for the Unity engine: Transform. A position is the parent's position plus the local one;
// rotation is a turn about z alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        float angle;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public Vector3 position
        {
            // Unlike Unity, the parent's rotation and scale play no part: the world position is a
            // plain sum.
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Vector3 localEulerAngles
        {
            get => new Vector3(0, 0, ((angle % 360) + 360) % 360);
            set => angle = value.z;
        }

        public Quaternion rotation
        {
            get => new Quaternion(0, 0, (float)Math.Sin(angle * Mathf.Deg2Rad / 2), (float)Math.Cos(angle * Mathf.Deg2Rad / 2));
            set => angle = (float)(2 * Math.Atan2(value.z, value.w)) * Mathf.Rad2Deg;
        }

        public Vector3 right
        {
            get => Turned(Vector3.right);
            set => angle = (float)Math.Atan2(value.y, value.x) * Mathf.Rad2Deg;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string name) => children.FirstOrDefault(child => child.name == name);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        // Keeps the world position, as Unity does.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.World ? translation : Turned(translation);

        public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);

        /// <summary>
        /// Only the z angle is applied; Unity would also turn about x and y.
        /// </summary>
        public void Rotate(Vector3 eulers) => angle += eulers.z;

        Vector3 Turned(Vector3 v)
        {
            double r = angle * Mathf.Deg2Rad;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }
    }
}
