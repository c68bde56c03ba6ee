/*
 * Lazily creates, then keeps returning, one ResourceManager that reads the resources embedded in
 * this assembly under the base name WindowsMobileUI.Properties.Resources.
 */
namespace WindowsMobileUI.Properties
{
    using System.Resources;

    /// <summary>
    /// The program's own images (Properties/Resources.resx), looked up by name.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on the first access, and every later access returns that
                // same instance.
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("WindowsMobileUI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }
    }
}
