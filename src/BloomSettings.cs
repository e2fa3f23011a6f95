namespace wellato
{
    /// <summary>
    /// How the bloom post-process treats a frame. The presets are shared objects, so writing to a
    /// preset that a BloomComponent uses changes what it draws from the next frame on.
    /// </summary>
    public class BloomSettings
    {
        // Brightness, 0 to 1, above which a pixel blooms.
        public float BloomThreshold;

        // Standard deviation of the blur, in pixels.
        public float BlurAmount;

        // Weights of the blurred bloom and of the frame under it when they are added.
        public float BloomIntensity;
        public float BaseIntensity;

        // Colour saturation of each before adding: 0 is grey, 1 unchanged, above 1 more vivid.
        public float BloomSaturation;
        public float BaseSaturation;

        public BloomSettings(float bloomThreshold, float blurAmount, float bloomIntensity,
                             float baseIntensity, float bloomSaturation, float baseSaturation)
        {
            BloomThreshold = bloomThreshold;
            BlurAmount = blurAmount;
            BloomIntensity = bloomIntensity;
            BaseIntensity = baseIntensity;
            BloomSaturation = bloomSaturation;
            BaseSaturation = baseSaturation;
        }

        /// <summary>
        /// Game1 uses the last one and drives its BloomIntensity with the beat.
        /// </summary>
        public static BloomSettings[] PresetSettings =
        {
            //                threshold  blur  bloom  base  bloom sat  base sat
            new BloomSettings(0.3f,      4,    1.2f,  1,    1,         1),    // plain
            new BloomSettings(0,         3,    1,     1,    1,         1),    // soft glow over everything
            new BloomSettings(0.5f,      8,    2,     1,    0,         1),    // grey halo
            new BloomSettings(0.2f,      4,    1.5f,  1,    2,         0.2f), // vivid bloom on a pale frame
            new BloomSettings(0,         2,    1,     0.2f, 1,         1),    // hazy
            new BloomSettings(0.6f,      2,    1,     1,    1,         1),    // faint
            new BloomSettings(0.25f,     3,    1,     1,    1.2f,      1),    // on the beat
        };
    }
}
