// Stand-in for XNA Game Studio 3.1: Microsoft.Xna.Framework.Graphics (GraphicsDevice, SpriteBatch,
// Texture2D, RenderTarget2D, ResolveTexture2D, SpriteFont and the types and enums the game names),
// handing drawing, textures, render targets and the font on to MonoGame.
extern alias MG;
using System.Collections.ObjectModel;
using Mg = MG::Microsoft.Xna.Framework;
using MgGraphics = MG::Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum ShaderProfile { PS_3_0 }
    public enum SpriteBlendMode { None, AlphaBlend, Additive }
    public enum SpriteSortMode { Deferred, Immediate }
    public enum SaveStateMode { None }
    public enum SpriteEffects { None }
    public enum TextureUsage { None }
    public enum SurfaceFormat { Color }
    public enum MultiSampleType { None }

    public struct Viewport
    {
        public int Width;
        public int Height;
    }

    public class PresentationParameters
    {
        public int BackBufferWidth;
        public int BackBufferHeight;
        public MultiSampleType MultiSampleType;
        public int MultiSampleQuality;
    }

    public class DisplayMode
    {
        public SurfaceFormat Format { get { return SurfaceFormat.Color; } }
    }

    public class GraphicsDevice
    {
        internal readonly MgGraphics.GraphicsDevice device;
        RenderTarget2D renderTarget;

        internal GraphicsDevice(MgGraphics.GraphicsDevice device) { this.device = device; }

        public Viewport Viewport
        {
            get { return new Viewport { Width = device.Viewport.Width, Height = device.Viewport.Height }; }
        }

        public PresentationParameters PresentationParameters
        {
            // Only the back-buffer size is filled in here: MultiSampleType and MultiSampleQuality
            // always read None and 0 whatever the device uses, where XNA reports the device's own
            // settings.
            get
            {
                return new PresentationParameters
                {
                    BackBufferWidth = device.PresentationParameters.BackBufferWidth,
                    BackBufferHeight = device.PresentationParameters.BackBufferHeight
                };
            }
        }

        public DisplayMode DisplayMode { get { return new DisplayMode(); } }

        public void Clear(Color color) { device.Clear(color.ToMg()); }

        /// <summary>
        /// Null while drawing goes to the back buffer.
        /// </summary>
        public RenderTarget2D GetRenderTarget(int renderTargetIndex) { return renderTarget; }

        /// <summary>
        /// Null returns to the back buffer.
        /// </summary>
        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
            // renderTargetIndex is ignored in both methods: this stub tracks a single target, so
            // setting any index replaces it, where XNA keeps a target for each index.
            this.renderTarget = renderTarget;
            device.SetRenderTarget(renderTarget == null ? null : renderTarget.target);
        }

        /// <summary>
        /// Copies what the back buffer holds into the texture.
        /// </summary>
        public void ResolveBackBuffer(ResolveTexture2D destinationTexture)
        {
            Mg.Color[] data = new Mg.Color[destinationTexture.Width * destinationTexture.Height];
            device.GetBackBufferData(data);
            destinationTexture.texture.SetData(data);
        }
    }

    public class Texture2D
    {
        internal readonly MgGraphics.Texture2D texture;

        internal Texture2D(MgGraphics.Texture2D texture) { this.texture = texture; }

        /// <summary>
        /// numberLevels, usage and format are ignored here, so the texture always has one level in
        /// MonoGame's default colour format, where XNA builds the requested mip levels and format.
        /// </summary>
        public Texture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, TextureUsage usage, SurfaceFormat format)
            : this(new MgGraphics.Texture2D(graphicsDevice.device, width, height)) { }

        public int Width { get { return texture.Width; } }
        public int Height { get { return texture.Height; } }

        public void GetData(Color[] data)
        {
            Mg.Color[] texels = new Mg.Color[data.Length];
            texture.GetData(texels);
            for (int i = 0; i < data.Length; i++)
                data[i] = new Color(texels[i].R, texels[i].G, texels[i].B, texels[i].A);
        }
    }

    public class ResolveTexture2D : Texture2D
    {
        public ResolveTexture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
            : base(graphicsDevice, width, height, numberLevels, TextureUsage.None, format) { }
    }

    public class RenderTarget2D
    {
        internal readonly MgGraphics.RenderTarget2D target;
        readonly Texture2D texture;

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
        {
            target = new MgGraphics.RenderTarget2D(graphicsDevice.device, width, height);
            texture = new Texture2D(target);
        }

        /// <summary>
        /// The multisample type and quality are dropped, so the target is never multisampled,
        /// unlike XNA, which creates it with the requested multisampling.
        /// </summary>
        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format, MultiSampleType multiSampleType, int multiSampleQuality)
            : this(graphicsDevice, width, height, numberLevels, format) { }

        public int Width { get { return target.Width; } }
        public int Height { get { return target.Height; } }
        public SurfaceFormat Format { get { return SurfaceFormat.Color; } }

        /// <summary>
        /// The target's own texture: what was drawn into it.
        /// </summary>
        public Texture2D GetTexture() { return texture; }
    }

    public class SpriteFont
    {
        internal readonly MgGraphics.SpriteFont font;

        internal SpriteFont(MgGraphics.SpriteFont font) { this.font = font; }

        public ReadOnlyCollection<char> Characters { get { return font.Characters; } }

        public Vector2 MeasureString(string text) { return Vector2.FromMg(font.MeasureString(text)); }
    }

    public class SpriteBatch
    {
        readonly MgGraphics.SpriteBatch batch;

        public SpriteBatch(GraphicsDevice graphicsDevice) { batch = new MgGraphics.SpriteBatch(graphicsDevice.device); }

        public void Begin() { Begin(SpriteBlendMode.AlphaBlend); }

        public void Begin(SpriteBlendMode blendMode) { Begin(blendMode, SpriteSortMode.Deferred, SaveStateMode.None); }

        /// <summary>
        /// AlphaBlend is XNA 3.1's blend of non-premultiplied colour, Additive adds by alpha, None
        /// draws opaque.
        /// </summary>
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            MgGraphics.BlendState blend = blendMode == SpriteBlendMode.Additive ? MgGraphics.BlendState.Additive
                : blendMode == SpriteBlendMode.None ? MgGraphics.BlendState.Opaque : MgGraphics.BlendState.NonPremultiplied;
            batch.Begin(sortMode == SpriteSortMode.Immediate ? MgGraphics.SpriteSortMode.Immediate : MgGraphics.SpriteSortMode.Deferred, blend);
        }

        public void End() { batch.End(); }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            batch.Draw(texture.texture, position.ToMg(), color.ToMg());
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            batch.Draw(texture.texture, destinationRectangle.ToMg(), color.ToMg());
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            batch.Draw(texture.texture, position.ToMg(), sourceRectangle.HasValue ? sourceRectangle.Value.ToMg() : (Mg.Rectangle?)null,
                color.ToMg(), rotation, origin.ToMg(), scale, MgGraphics.SpriteEffects.None, layerDepth);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            batch.DrawString(spriteFont.font, text, position.ToMg(), color.ToMg(), rotation, origin.ToMg(), scale, MgGraphics.SpriteEffects.None, layerDepth);
        }
    }
}
