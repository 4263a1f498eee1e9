/*
 * Stand-in for the Unity engine's UI: a list of choices with the index of the chosen one, kept
 * within the list.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
        private int chosen;

        public int value
        {
            get { return chosen; }
            set { chosen = Math.Max(0, Math.Min(value, options.Count - 1)); }
        }

        public void ClearOptions()
        {
            options.Clear();
            chosen = 0;
        }

        public void AddOptions(List<string> options)
        {
            foreach (string text in options)
                this.options.Add(new OptionData { text = text });
        }
    }
}
