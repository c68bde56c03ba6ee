// Stands in for the .NET Compact Framework's Microsoft.WindowsCE.Forms: only InputPanel, the
// device's on-screen keyboard. There is no such keyboard here, so it only keeps its state.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        // A device has one input panel, shared by every instance.
        private static bool enabled;

        /// <summary>Whether the on-screen keyboard is shown.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
    }
}
