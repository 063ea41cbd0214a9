/*
 * Defines one operation that is handed an EffectText to act on.
 */
using SdlDotNet.Graphics;

namespace Full_Spectrum_Defence
{
    interface ITextEffect
    {
        void Update(EffectText effectText);
    }
}
