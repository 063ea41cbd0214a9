/*
 * Shared abstract base for game objects; adds nothing to Component.
 */
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics.Primitives;
using SdlDotNet.Graphics;

namespace Full_Spectrum_Defence
{
    abstract class BaseObject : Component
    {
    }
}
