using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace wellato
{
    /// <summary>
    /// Post-processes the finished frame after the game has drawn it: the parts brighter than
    /// BloomThreshold are taken out, blurred across and down by BlurAmount, and added back over the
    /// frame by the intensities and saturations of Settings. The last pass draws the frame itself,
    /// with the blurred bloom as its effect's second texture.
    /// </summary>
    public class BloomComponent : DrawableGameComponent
    {
        public BloomSettings Settings = BloomSettings.PresetSettings[0];

        SpriteBatch spriteBatch;
        Effect bloomExtractEffect;
        Effect gaussianBlurEffect;
        Effect bloomCombineEffect;
        ResolveTexture2D sceneTexture;
        RenderTarget2D renderTarget1;
        RenderTarget2D renderTarget2;

        public BloomComponent(Game game) : base(game) { }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            bloomExtractEffect = Game.Content.Load<Effect>("Effects\\BloomExtract");
            gaussianBlurEffect = Game.Content.Load<Effect>("Effects\\GaussianBlur");
            bloomCombineEffect = Game.Content.Load<Effect>("Effects\\BloomCombine");

            // The bright parts are blurred at half size, which also widens the blur.
            PresentationParameters pp = GraphicsDevice.PresentationParameters;
            SurfaceFormat format = GraphicsDevice.DisplayMode.Format;
            sceneTexture = new ResolveTexture2D(GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1, format);
            renderTarget1 = new RenderTarget2D(GraphicsDevice, pp.BackBufferWidth / 2, pp.BackBufferHeight / 2, 1, format);
            renderTarget2 = new RenderTarget2D(GraphicsDevice, pp.BackBufferWidth / 2, pp.BackBufferHeight / 2, 1, format);

            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice.ResolveBackBuffer(sceneTexture);

            bloomExtractEffect.Parameters["BloomThreshold"].SetValue(Settings.BloomThreshold);
            DrawFullscreenQuad(sceneTexture, renderTarget1, bloomExtractEffect);

            gaussianBlurEffect.Parameters["BlurAmount"].SetValue(Settings.BlurAmount);
            gaussianBlurEffect.Parameters["SampleStep"].SetValue(new Vector2(1f / renderTarget1.Width, 0));
            DrawFullscreenQuad(renderTarget1.GetTexture(), renderTarget2, gaussianBlurEffect);
            gaussianBlurEffect.Parameters["SampleStep"].SetValue(new Vector2(0, 1f / renderTarget1.Height));
            DrawFullscreenQuad(renderTarget2.GetTexture(), renderTarget1, gaussianBlurEffect);

            bloomCombineEffect.Parameters["BloomIntensity"].SetValue(Settings.BloomIntensity);
            bloomCombineEffect.Parameters["BaseIntensity"].SetValue(Settings.BaseIntensity);
            bloomCombineEffect.Parameters["BloomSaturation"].SetValue(Settings.BloomSaturation);
            bloomCombineEffect.Parameters["BaseSaturation"].SetValue(Settings.BaseSaturation);
            bloomCombineEffect.Parameters["BloomTexture"].SetValue(renderTarget1.GetTexture());
            DrawFullscreenQuad(sceneTexture, null, bloomCombineEffect);

            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws the texture over the whole target through the effect; a null target is the back
        /// buffer.
        /// </summary>
        void DrawFullscreenQuad(Texture2D texture, RenderTarget2D renderTarget, Effect effect)
        {
            GraphicsDevice.SetRenderTarget(0, renderTarget);
            Rectangle target = renderTarget == null ? new Rectangle(0, 0, sceneTexture.Width, sceneTexture.Height)
                                                    : new Rectangle(0, 0, renderTarget.Width, renderTarget.Height);

            spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.None);
            effect.Begin();
            effect.CurrentTechnique.Passes[0].Begin();

            spriteBatch.Draw(texture, target, Color.White);
            spriteBatch.End();

            effect.CurrentTechnique.Passes[0].End();
            effect.End();
        }
    }
}
