/*
 * Labels the three visual states a button can take.
 */
namespace Full_Spectrum_Defence
{
    public enum ButtonStatus
    {
        Normal = 0,
        Hover = 1,
        Pressed = 2
    }
}
