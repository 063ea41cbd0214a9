/*
 * Text effects that set an EffectText's alpha from Frames over LifeTime. FadeIn rises linearly to
 * 255, and FadeOut reuses FadeIn and then inverts the result.
 */
namespace Full_Spectrum_Defence
{
    /// <summary>
    /// テキスト用イージングクラスです。
    /// </summary>
    class FadeOut : ITextEffect
    {
        FadeIn fadeIn = new FadeIn();

        public void Update(EffectText effectText)
        {
            fadeIn.Update(effectText);
            // E.g. at Frames 30 of LifeTime 60, FadeIn gives 127 and this gives 128.
            effectText.Alpha = (byte)(byte.MaxValue - effectText.Alpha);
        }
    }

    /// <summary>
    /// テキスト用イージングクラスです。
    /// </summary>
    class FadeIn : ITextEffect
    {
        public void Update(EffectText effectText)
        {
            // Multiplying before dividing keeps integer precision; at Frames equal to LifeTime
            // this gives 255.
            effectText.Alpha = (byte)(byte.MaxValue * effectText.Frames / effectText.LifeTime);
        }
    }
}
