using Microsoft.Xna.Framework;

namespace wellato
{
    /// <summary>
    /// Mutable particle state that a particle system advances each update.
    /// </summary>
    public class Particle
    {
        // our position, in pixels, relative to the top-left corner of the screen.
        // using floats because it's more accurate than an int, and XNA doesn't have
        // a float precision point type.
        public Vector2 Position;

        // pixels per second that we're moving.
        public Vector2 Velocity;

        // px/sec^2
        public Vector2 Acceleration;

        // tint of the particle
        public Color tint;

        // how many seconds this particle can exist for.
        private float lifetime;
        /// <summary>
        /// Active compares TimeSinceStart against this. A lifetime of 0 or less makes the particle
        /// inactive at once.
        /// </summary>
        public float Lifetime { get { return lifetime; } set { lifetime = value; } }

        // how long this particle has been alive, in seconds.
        private float timeSinceStart;
        public float TimeSinceStart { get { return timeSinceStart; } set { timeSinceStart = value; } }

        // scale of the particle on both axes.
        private float scale;
        public float Scale { get { return scale; } set { scale = value; } }

        // angle in radians
        private float rotation;
        public float Rotation { get { return rotation; } set { rotation = value; } }

        // radians/sec
        private float rotationSpeed;
        public float RotationSpeed { get { return rotationSpeed; } set { rotationSpeed = value; } }

        // has this particle gone past its lifetime? if not, it's considered active.
        public bool Active
        {
            // The particle turns inactive on the first update where elapsed time reaches Lifetime.
            get { return TimeSinceStart < Lifetime; }
        }

        public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration,
            float lifetime, float scale, float rotationSpeed)
        {
            this.Position = position;
            this.Velocity = velocity;
            this.Acceleration = acceleration;
            this.Lifetime = lifetime;
            this.Scale = scale;
            this.RotationSpeed = rotationSpeed;

            this.TimeSinceStart = 0.0f;
            // Each particle starts at a random angle from Game1's shared generator.
            this.Rotation = Game1.RandomBetween(0f, MathHelper.TwoPi);
        }

        /// <summary>
        /// Velocity is updated before position, so each step moves with the new velocity. With v =
        /// 100, a = -200 and dt = 0.25, the particle moves 12.5 + 0, not 25.
        /// </summary>
        public void Update(float dt)
        {
            // calc velocity
            Velocity += Acceleration * dt;

            // calc position
            Position += Velocity * dt;

            // The scroll offset is added once per update without dt, so particles drift with the
            // field.
            Position += Game1.scrollOffset;

            Rotation += RotationSpeed * dt;

            TimeSinceStart += dt;
        }
    }
}
