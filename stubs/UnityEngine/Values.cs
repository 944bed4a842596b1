// Stand-in for the Unity engine (not the engine): its value types, enums and attributes, with only the members that
// this project calls.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

        public float this[int index]
        {
            get { return index == 0 ? x : index == 1 ? y : index == 2 ? z : throw new IndexOutOfRangeException(); }
            set
            {
                if (index == 0) x = value;
                else if (index == 1) y = value;
                else if (index == 2) z = value;
                else throw new IndexOutOfRangeException();
            }
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// This stub has no fields; in Unity, identity is (0, 0, 0, 1), unlike a default
        /// Quaternion, which is all zeros.
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public enum Space
    {
        World,
        Self
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        ChineseSimplified,
        ChineseTraditional,
        English,
        Unknown
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class SerializeField : Attribute
    {
    }

    public class DisallowMultipleComponent : Attribute
    {
    }
}
