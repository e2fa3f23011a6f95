/*
 * Configures a short burst of exactly 20 bright, additively blended particles. They leave at 100
 * to 750 pixels per second and slow to a stop within 0.1 to 0.5 seconds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace wellato
{
    public class HurtRapperExplosion : ParticleSystem
    {
        
        public HurtRapperExplosion(Game1 game, int howManyEffects)
            : base(game, howManyEffects)
        {
            
        }

        protected override void InitializeConstants()
        {
            textureFilename = "brightparticle";

            minInitialSpeed = 100;
            maxInitialSpeed = 750;

            minAcceleration = 0f;
            maxAcceleration = 0f;

            minLifetime = .1f;
            maxLifetime = .5f;

            minScale = 0.75f;
            maxScale = 1.3f;

            minNumParticles = 20;
            maxNumParticles = 20;

            minRotationSpeed = -MathHelper.PiOver2;
            maxRotationSpeed = MathHelper.PiOver2;

            spriteBlendMode = SpriteBlendMode.Additive;

            DrawOrder = 200;
           
        }
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // Deceleration is velocity divided by lifetime, so speed reaches zero just as the
            // particle expires: 500 px/s over 0.5 s gives -1000 px/s².
            p.Acceleration = -p.Velocity / p.Lifetime;
            
        }
    }
}
