namespace OBTAVEL.ADS
{
    public enum AdNetwork { HighGoogle, MidGoogle }

    /// <summary> Banner places on the screen; Default keeps the current one. CENTER_* are the MIDDLE_* places. </summary>
    public enum AdPosition
    {
        Default, TOP_LEFT, TOP_CENTER, TOP_RIGHT, MIDDLE_LEFT, MIDDLE_CENTER, MIDDLE_RIGHT, BOTTOM_LEFT, BOTTOM_CENTER, BOTTOM_RIGHT,
        CENTER_LEFT = MIDDLE_LEFT, CENTER_RIGHT = MIDDLE_RIGHT
    }

    /// <summary> A banner size in density-independent pixels. </summary>
    public class AdSize
    {
        public static readonly AdSize Standard_banner_320x50 = new AdSize(320, 50);
        public static readonly AdSize Native_banner_minimal_320x80 = new AdSize(320, 80);

        public readonly int width, height;

        private AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
