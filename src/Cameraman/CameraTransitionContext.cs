/*
 * Holds the positioner a camera switches to; Transition initializes it before handing it to the
 * CameraBehaviour, so the camera's next Update already uses a prepared positioner. Copy adds a
 * second component of the same concrete type on the positioner's GameObject and copies field
 * values into it by reflection. It then points this context at the copy, leaving the original
 * unchanged.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace Cameraman
{
    /// <summary>
    /// The positioner a camera switches to.
    /// </summary>
    [Serializable]
    public class CameraTransitionContext
    {
        public CameraPositioner positioner;

        public void Transition(CameraBehaviour behaviour)
        {
            positioner.Init();
            behaviour.positioner = positioner;
        }

        /// <summary>
        /// Replaces the positioner with a copy of it, added beside it.
        /// </summary>
        public void Copy()
        {
            if (positioner == null)
            {
                return;
            }

            CameraPositioner copy = (CameraPositioner)positioner.gameObject.AddComponent(positioner.GetType());
            // The walk stops before CameraPositioner, so fields declared there and on Unity's base
            // classes keep the values AddComponent gave the copy; reference-type fields end up
            // shared by original and copy.
            for (Type t = positioner.GetType(); t != typeof(CameraPositioner); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(copy, f.GetValue(positioner));
                }
            }
            positioner = copy;
        }
    }
}
