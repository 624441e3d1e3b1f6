/*
 * Reports whether accessibility is on and passes text to it as an awaitable task.
 */
using System.Threading.Tasks;

namespace MobileControls.Common.DependencyService
{
    public interface IAccessibilityService
    {
        bool IsAccessibilityEnabled();

        Task SendAccessibilityText(string text);
    }
}
