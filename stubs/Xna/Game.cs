// Stand-in for XNA Game Studio 3.1: Game, its components, GameTime, GraphicsDeviceManager and
// PlayerIndex of Microsoft.Xna.Framework. A private MonoGame Game owns the window and the loop
// (fixed 60 Hz step) and calls back into this Game's Initialize, Update, Draw and OnExiting.
extern alias MG;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Mg = MG::Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One, Two, Three, Four }

    /// <summary>
    /// Carries only the elapsed game time, unlike XNA, whose GameTime also gives the total game
    /// time, the elapsed and total real times, and whether the game is running slowly.
    /// </summary>
    public class GameTime
    {
        internal GameTime(TimeSpan elapsedGameTime) { ElapsedGameTime = elapsedGameTime; }

        public TimeSpan ElapsedGameTime { get; private set; }
    }

    public class Game : IDisposable
    {
        static readonly TimeSpan step = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
        internal readonly Host host;
        GraphicsDevice graphicsDevice;
        bool initialized;
        bool stepping;

        public Game()
        {
            host = new Host(this);
            Content = new ContentManager(host);
            Components = new GameComponentCollection();
        }

        public ContentManager Content { get; private set; }
        public GameComponentCollection Components { get; private set; }
        public bool IsActive { get { return host.IsActive; } }

        public GraphicsDevice GraphicsDevice
        {
            get
            {
                if (graphicsDevice == null && host.GraphicsDevice != null)
                    graphicsDevice = new GraphicsDevice(host.GraphicsDevice);
                return graphicsDevice;
            }
        }

        public void Run() { host.Run(); }

        /// <summary>
        /// One Update and one Draw with a fixed 1/60 s step, outside MonoGame's clock, so that
        /// tests step the game frame by frame; the first call initializes the game. The frame is
        /// presented as in the loop, which also lets it finish drawing.
        /// </summary>
        public void Tick()
        {
            if (!initialized)
            {
                stepping = true;
                host.RunOneFrame();
                stepping = false;
            }
            GameTime gameTime = new GameTime(step);
            Update(gameTime);
            Draw(gameTime);
            host.GraphicsDevice.Present();
        }

        public void Exit() { host.Exit(); }
        public void ResetElapsedTime() { host.ResetElapsedTime(); }
        public void Dispose() { host.Dispose(); }

        /// <summary>
        /// As in XNA: initializes the components, then loads the content.
        /// </summary>
        protected virtual void Initialize()
        {
            foreach (GameComponent component in Components.ToList())
                component.Initialize();
            LoadContent();
        }

        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (GameComponent component in Components.Where(c => c.Enabled).OrderBy(c => c.UpdateOrder).ToList())
                component.Update(gameTime);
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (DrawableGameComponent component in Components.OfType<DrawableGameComponent>().Where(c => c.Visible).OrderBy(c => c.DrawOrder).ToList())
                component.Draw(gameTime);
        }

        protected virtual void OnExiting(object sender, EventArgs args) { }

        internal class Host : Mg.Game
        {
            readonly Game owner;

            public Host(Game owner) { this.owner = owner; }

            protected override void Initialize()
            {
                base.Initialize();
                owner.initialized = true;
                owner.Initialize();
            }

            protected override void UnloadContent() { owner.UnloadContent(); }

            protected override void Update(Mg.GameTime gameTime)
            {
                if (!owner.stepping)
                    owner.Update(new GameTime(gameTime.ElapsedGameTime));
            }

            protected override void Draw(Mg.GameTime gameTime)
            {
                if (!owner.stepping)
                    owner.Draw(new GameTime(gameTime.ElapsedGameTime));
            }

            protected override void OnExiting(object sender, Mg.ExitingEventArgs args)
            {
                owner.OnExiting(sender, args);
                base.OnExiting(sender, args);
            }
        }
    }

    public class GameComponent
    {
        public GameComponent(Game game)
        {
            Game = game;
            Enabled = true;
        }

        public Game Game { get; private set; }
        public bool Enabled { get; set; }
        public int UpdateOrder { get; set; }

        public virtual void Initialize() { }
        public virtual void Update(GameTime gameTime) { }
    }

    public class DrawableGameComponent : GameComponent
    {
        public DrawableGameComponent(Game game) : base(game) { Visible = true; }

        public bool Visible { get; set; }
        public int DrawOrder { get; set; }
        public GraphicsDevice GraphicsDevice { get { return Game.GraphicsDevice; } }

        public override void Initialize()
        {
            base.Initialize();
            LoadContent();
        }

        protected virtual void LoadContent() { }
        public virtual void Draw(GameTime gameTime) { }
    }

    /// <summary>
    /// A plain collection with no added or removed events. A component added after the game has
    /// initialized is never initialized and never loads its content in this stub. XNA, by contrast,
    /// initializes a component as soon as it is added to a running game.
    /// </summary>
    public class GameComponentCollection : Collection<GameComponent> { }

    public class GraphicsDeviceManager
    {
        readonly Game game;
        readonly Mg.GraphicsDeviceManager manager;

        public GraphicsDeviceManager(Game game)
        {
            this.game = game;
            manager = new Mg.GraphicsDeviceManager(game.host);
        }

        public int PreferredBackBufferWidth
        {
            get { return manager.PreferredBackBufferWidth; }
            set { manager.PreferredBackBufferWidth = value; }
        }

        public int PreferredBackBufferHeight
        {
            get { return manager.PreferredBackBufferHeight; }
            set { manager.PreferredBackBufferHeight = value; }
        }

        /// <summary>
        /// Kept only: the stand-in applies no shader.
        /// </summary>
        public ShaderProfile MinimumPixelShaderProfile { get; set; }

        public GraphicsDevice GraphicsDevice { get { return game.GraphicsDevice; } }
    }
}
