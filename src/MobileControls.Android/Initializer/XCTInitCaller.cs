namespace Xamarin.CommunityToolkit.Initializer
{
    /// <summary>
    /// This type should not be referenced.
    /// </summary>
    internal sealed class XCTInitCaller
    {
        public void CallInit()
        {
#pragma warning disable CS0436 // Type conflicts with imported type
            // CS0436 is suppressed because XCT also exists in an imported assembly; the type
            // defined in source is the one used.
            global::Xamarin.CommunityToolkit.Helpers.XCT.Init();
#pragma warning restore CS0436 //
        }
    }
}
