/*
 * Ties game components to the SdlDotNet update and render argument types.
 */
using SdlDotNet.Core;
using SdlDotNet.Graphics;

namespace VelvaLin.GameFramework.SdlDotNet {
    public abstract class Component : Component<SdlDotNetUpdateArgs, SdlDotNetRenderArgs> {

        protected Component() {
        }

    }

}
