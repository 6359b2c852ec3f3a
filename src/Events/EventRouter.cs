using System;
using UnityEngine;

namespace Events
{
    /// <summary>
    /// Raises as events the input messages Unity sends to its object.
    /// </summary>
    public class EventRouter : MonoBehaviour
    {
        public event Action<object> MouseUpAsButton;

        void OnMouseUpAsButton()
        {
            if (MouseUpAsButton != null)
            {
                MouseUpAsButton(this);
            }
        }
    }
}
