// Part of the plain stand-in for the Unity engine (headless): a component that can be enabled and disabled.
using System;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && owner != null) Lifecycle.Refresh(mb);
            }
        }
    }
}
