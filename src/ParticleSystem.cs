using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace wellato
{
    /// <summary>
    /// Base of the particle bursts. It keeps a fixed pool of particles, enough for howManyEffects
    /// bursts of maxNumParticles each, starts a burst at a point with AddParticles, moves the
    /// particles in the component loop, and frees each one once its lifetime is over. Game1 keeps
    /// the systems invisible and draws them by hand where they belong in the frame.
    /// </summary>
    public abstract class ParticleSystem : DrawableGameComponent
    {
        Game1 game;
        Texture2D texture;
        Vector2 origin;
        Particle[] particles;
        Queue<Particle> freeParticles;

        // Set by each system in InitializeConstants. The texture is loaded from Sprites.
        protected string textureFilename;
        protected float minInitialSpeed;
        protected float maxInitialSpeed;
        protected float minAcceleration;
        protected float maxAcceleration;
        protected float minLifetime;
        protected float maxLifetime;
        protected float minScale;
        protected float maxScale;
        protected int minNumParticles;
        protected int maxNumParticles;
        protected float minRotationSpeed;
        protected float maxRotationSpeed;
        protected SpriteBlendMode spriteBlendMode = SpriteBlendMode.AlphaBlend;

        protected ParticleSystem(Game1 game, int howManyEffects)
            : base(game)
        {
            this.game = game;
            InitializeConstants();

            particles = new Particle[howManyEffects * maxNumParticles];
            freeParticles = new Queue<Particle>(particles.Length);
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
                freeParticles.Enqueue(particles[i]);
            }
        }

        protected abstract void InitializeConstants();

        protected override void LoadContent()
        {
            texture = game.Content.Load<Texture2D>("Sprites\\" + textureFilename);
            origin = new Vector2(texture.Width / 2, texture.Height / 2);
            base.LoadContent();
        }

        /// <summary>
        /// Starts an untinted burst.
        /// </summary>
        public void AddParticles(Vector2 where)
        {
            AddParticles(where, Color.White);
        }

        /// <summary>
        /// Starts minNumParticles to maxNumParticles particles at where, as many as the pool still
        /// has free; the rest of a burst is dropped when the pool runs out.
        /// </summary>
        public void AddParticles(Vector2 where, Color tint)
        {
            int numParticles = Game1.random.Next(minNumParticles, maxNumParticles + 1);
            for (int i = 0; i < numParticles && freeParticles.Count > 0; i++)
            {
                Particle p = freeParticles.Dequeue();
                InitializeParticle(p, where);
                p.tint = tint;
            }
        }

        /// <summary>
        /// Sends the particle off from where in a random direction, with its speed, acceleration,
        /// lifetime, scale and spin drawn from the system's ranges.
        /// </summary>
        protected virtual void InitializeParticle(Particle p, Vector2 where)
        {
            float angle = Game1.RandomBetween(0, MathHelper.TwoPi);
            Vector2 direction = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));

            p.Initialize(where,
                direction * Game1.RandomBetween(minInitialSpeed, maxInitialSpeed),
                direction * Game1.RandomBetween(minAcceleration, maxAcceleration),
                Game1.RandomBetween(minLifetime, maxLifetime),
                Game1.RandomBetween(minScale, maxScale),
                Game1.RandomBetween(minRotationSpeed, maxRotationSpeed));
        }

        /// <summary>
        /// Moves the live particles and frees those whose lifetime has run out.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            foreach (Particle p in particles)
            {
                if (p.Active)
                {
                    p.Update(dt);
                    if (!p.Active)
                    {
                        freeParticles.Enqueue(p);
                    }
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws the live particles in their tint, fading out over their life.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            game.spriteBatch.Begin(spriteBlendMode);
            foreach (Particle p in particles)
            {
                if (p.Active)
                {
                    Color color = p.tint;
                    color.A = (byte)(p.tint.A * (1 - p.TimeSinceStart / p.Lifetime));
                    game.spriteBatch.Draw(texture, p.Position, null, color, p.Rotation, origin, p.Scale, SpriteEffects.None, 0.0f);
                }
            }
            game.spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
