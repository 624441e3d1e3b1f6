using Xamarin.Forms;

namespace MobileControls.Controls
{
    /// <summary>
    /// A button whose corner radius follows its size
    /// </summary>
    public class RoundedButton : Button
    {
    }
}
