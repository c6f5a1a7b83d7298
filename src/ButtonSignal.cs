using Alsanor.Signals;
using UnityEngine.UI;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// Signal raised by a button: BindToButton dispatches it on every click, once however often it
    /// is bound to the same button.
    /// </summary>
    public class ButtonSignal : Signal
    {
        public void BindToButton(Button button)
        {
            button.onClick.RemoveListener(Dispatch);
            button.onClick.AddListener(Dispatch);
        }
    }

    /// <summary>
    /// Signal raised by a button with a value, dispatched by the button's click handler.
    /// </summary>
    public class ButtonSignal<T> : Signal<T>
    {
    }
}
