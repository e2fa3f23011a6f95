/*
 * Configures a large burst of 500 to 1000 additively blended blue particles that live 0.5 to 4.5
 * seconds, with DrawOrder 250.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace wellato
{
    public class PlayerExplosion : ParticleSystem
    {
        public PlayerExplosion(Game1 game, int howManyEffects) : base(game, howManyEffects) { }

        protected override void InitializeConstants()
        {
            textureFilename = "blueparticle";

            minInitialSpeed = 70f;
            maxInitialSpeed = 650f;

            minAcceleration = 0f;
            maxAcceleration = 0f;

            minLifetime = 0.5f;
            maxLifetime = 4.5f;

            minScale = 0.2f;
            maxScale = 0.7f;

            minNumParticles = 500;
            maxNumParticles = 1000;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            spriteBlendMode = SpriteBlendMode.Additive;

            DrawOrder = 250;
        }
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // The speed drops to zero at the end of each particle's life: 650 px/s over 4.5 s
            // gives about -144 px/s². The minimum lifetime of 0.5 s keeps the division finite.
            p.Acceleration = -p.Velocity / p.Lifetime;
           
        }
    }
}
