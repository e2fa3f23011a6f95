// Stand-in for XNA Game Studio 3.1: ContentManager and ContentLoadException of
// Microsoft.Xna.Framework.Content. Textures are read from <RootDirectory>/<name>.png through
// MonoGame's Texture2D.FromStream, the font is handed on to MonoGame's ContentManager (the .xnb that
// mgcb built), and effects are read from <name>.fx (see Effect.cs). Assets load once and are
// shared, as in XNA.
extern alias MG;
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using MgGraphics = MG::Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ContentManager
    {
        readonly MG::Microsoft.Xna.Framework.Game host;
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        internal ContentManager(MG::Microsoft.Xna.Framework.Game host) { this.host = host; }

        public string RootDirectory
        {
            get { return host.Content.RootDirectory; }
            set { host.Content.RootDirectory = value; }
        }

        public T Load<T>(string assetName)
        {
            string name = assetName.Replace('\\', '/');
            object asset;
            if (!loaded.TryGetValue(name, out asset))
            {
                asset = Read(typeof(T), name);
                loaded[name] = asset;
            }
            return (T)asset;
        }

        object Read(Type type, string name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, RootDirectory, name);
            try
            {
                if (type == typeof(SpriteFont))
                    return new SpriteFont(host.Content.Load<MgGraphics.SpriteFont>(name));
                if (type == typeof(Effect))
                    return new Effect(File.ReadAllText(path + ".fx"));
                using (FileStream stream = File.OpenRead(path + ".png"))
                    return new Texture2D(MgGraphics.Texture2D.FromStream(host.GraphicsDevice, stream));
            }
            catch (Exception e) when (e is IOException || e is MG::Microsoft.Xna.Framework.Content.ContentLoadException)
            {
                throw new ContentLoadException("Can't load " + name + " from " + path, e);
            }
        }
    }
}
