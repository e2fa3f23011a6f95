using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace wellato
{
    /// <summary>
    /// The burst left where an enemy dies: 20 to 30 particles living up to a second.
    /// </summary>
    public class ExplosionParticleSystem : ParticleSystem
    {
        public ExplosionParticleSystem(Game1 game, int howManyEffects) : base(game, howManyEffects) { }

        protected override void InitializeConstants()
        {
            textureFilename = "explosion";

            minInitialSpeed = 60f;
            maxInitialSpeed = 400f;

            minAcceleration = 0f;
            maxAcceleration = 0f;

            minLifetime = 0.4f;
            maxLifetime = 1.0f;

            minScale = 0.4f;
            maxScale = 1.0f;

            minNumParticles = 20;
            maxNumParticles = 30;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            spriteBlendMode = SpriteBlendMode.Additive;

            DrawOrder = 200;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // Like its siblings, each particle slows to rest at the end of its life.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }
    }
}
