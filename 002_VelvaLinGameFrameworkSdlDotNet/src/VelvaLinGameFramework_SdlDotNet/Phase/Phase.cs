using System.Windows.Forms;

namespace VelvaLin.GameFramework.SdlDotNet {
    /// <summary>
    /// Binds the generic phase to this backend's update and render argument types.
    /// </summary>
    public abstract class Phase : Phase<SdlDotNetUpdateArgs, SdlDotNetRenderArgs> {

        protected Phase() {
        }

    }

}
