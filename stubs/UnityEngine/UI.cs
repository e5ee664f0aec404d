// Stand-in for Unity's UI (Graphic, Text, Image, Button). Not Unity: nothing is drawn, and a
// press reaches a Button through the host's call of onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public sealed class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public sealed class Image : Graphic
    {
    }

    public sealed class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        /// <summary>
        /// What a press calls.
        /// </summary>
        public sealed class ButtonClickedEvent
        {
            readonly List<Action> m_Calls = new List<Action>();

            public void AddListener(Action call)
            {
                m_Calls.Add(call);
            }

            public void Invoke()
            {
                foreach (Action call in m_Calls)
                {
                    call();
                }
            }
        }
    }
}
