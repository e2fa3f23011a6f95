/*
 * Configures a particle system for bullet impact bursts: fifteen short-lived, additively blended
 * particles per effect that slow toward a stop.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace wellato
{
    public class BulletParticles : ParticleSystem
    {
        public BulletParticles(Game1 game, int howManyEffects) : base(game, howManyEffects) { }

        protected override void InitializeConstants()
        {
            textureFilename = "particle";

            minInitialSpeed = 50f;
            maxInitialSpeed = 450f;

            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;

            minLifetime = 0.1f;
            maxLifetime = 0.5f;

            minScale = 0.4f;
            maxScale = 0.7f;

            minNumParticles = 15;
            maxNumParticles = 15;

            minRotationSpeed = -MathHelper.PiOver2;
            maxRotationSpeed = MathHelper.PiOver2;

            // Additive blending brightens the areas where particles overlap.
            spriteBlendMode = SpriteBlendMode.Additive;

            DrawOrder = 200;
        }

        protected override void InitializeParticle(Particle p,
                                             Vector2 where)
        {
            base.InitializeParticle(p, where);

            // Replaces the zero acceleration range set above. A velocity of 300 with lifetime 0.5
            // gets acceleration -600, which cancels the velocity over exactly one lifetime.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }
    }
}
