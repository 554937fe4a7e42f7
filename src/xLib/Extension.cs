/*
 * Provides array get and set that tolerate bounds, and a Transform reset to local origin, no
 * rotation and unit scale.
 */
using System;
using UnityEngine;

namespace xLib.Extension
{
    public static class xArray
    {
        /// <summary>
        /// Get returns default for a null array or an index out of range.
        /// </summary>
        public static T Get<T>(T[] array, int i) => array != null && i >= 0 && i < array.Length ? array[i] : default;
        public static T Get<T>(ref T[] array, int i) => Get(array, i);

        public static void Set<T>(ref T[] array, int i, T value)
        {
            // Set grows the array to i + 1: with length 2, Set at index 4 gives length 5, and
            // slots 2 and 3 hold default. A null array is created the same way.
            if (array == null || i >= array.Length)
                Array.Resize(ref array, i + 1);
            array[i] = value;
        }
    }
}

namespace xLib
{
    // In xLib, not xLib.Extension: MnCamera calls Reset(true) without that using.
    public static class TransformExtension
    {
        public static void Reset(this Transform t) => t.Reset(true);

        public static void Reset(this Transform t, bool value)
        {
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }
    }
}
