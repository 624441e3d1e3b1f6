using System;
using Xamarin.Forms;

namespace MobileControls.Controls
{
    /// <summary>
    /// A numeric entry that tells when backspace is pressed while it is empty
    /// </summary>
    public class CustomEntryWithDeleteEvent : Entry
    {
        public event EventHandler BackspacePressed;

        public void OnBackspacePressed()
        {
            BackspacePressed?.Invoke(this, EventArgs.Empty);
        }
    }
}
