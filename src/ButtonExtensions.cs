/*
 * Lets a plain Action listen to a Button's clicks by wrapping it in a lambda.
 */
using System;
using UnityEngine.UI;

namespace alsanor.spiritbubbles
{
    public static class ButtonExtensions
    {
        public static void AddClickListener(this Button button, Action listener)
        {
            button.onClick.AddListener(() => listener());
        }
    }
}
