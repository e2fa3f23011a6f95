/*
 * Two tests step a started one-player game with GameTest's frame and key helpers and read private
 * game state through its reflection getters. The first fires a shot near the field's top edge and
 * checks the sparks it leaves. The second checks the bloom values and shader parameters against
 * the beat clock, reads the back buffer, then pauses.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using wellato;
using Xunit;

namespace Game.Tests
{
    public class EffectTests : GameTest
    {
        [Fact]
        public void AShotLeavingTheFieldOnScreenBurstsInTheBeatColourAndTheSparksMoveAndEnd()
        {
            StartGame(1);
            // The ship near the top of the field, with that edge on screen.
            PlayingField field = Get<PlayingField>("playingField");
            field.center.Y += 300;
            Player.Position.Y = field.Top + 100;
            Hold(Keys.W);
            // W is held only until a bullet exists, so bullets[0] is the shot that must leave the
            // field within 15 frames.
            WaitFor(() => PlayerWeapon.bullets.Count > 0, 10);
            Hold();
            WaitFor(() => !PlayerWeapon.bullets[0].alive, 15);

            Particle[] sparks = Active(Game1.bulletExplosion);
            // The burst must be 15 active sparks sharing one opaque, non-white tint.
            Assert.Equal(15, sparks.Length);
            Assert.All(sparks, p => Assert.Equal(sparks[0].tint, p.tint));
            Assert.NotEqual(Color.White, sparks[0].tint);
            Assert.Equal(255, sparks[0].tint.A);
            Vector2 start = sparks[0].Position;
            // After two frames the first spark must have moved, and every spark must end within 30
            // frames.
            Frames(2);
            Assert.NotEqual(start, sparks[0].Position);
            WaitFor(() => Active(Game1.bulletExplosion).Length == 0, 30);
        }

        [Fact]
        public void TheBloomFollowsTheBeatDropsWhilePausedAndTheFrameReachesTheScreenThroughBothPasses()
        {
            StartGame(1);
            WaitFor(() => !State.sceneFadeIn && MenuReady(), 30);
            BloomComponent bloom = Get<BloomComponent>("bloom");
            // With betweenBars at 0.5, the expected value is 2 + 0.125 * 6 = 2.75, compared to 3
            // decimal places.
            Assert.Equal(2f + (float)Math.Pow(Soundtrack.betweenBars(), 3) * 6f, bloom.Settings.BloomIntensity, 3);
            Effect combine = game.Content.Load<Effect>("Effects\\BloomCombine");
            Assert.Equal(bloom.Settings.BloomIntensity, combine.Parameters["BloomIntensity"].GetValueSingle());
            Effect edges = game.Content.Load<Effect>("Effects\\HighlightEdges");
            Assert.Equal(new Vector2(1280, 720), edges.Parameters["ViewportSize"].GetValueVector2());
            Assert.Equal(0, edges.Parameters["BetweenBeats"].GetValueSingle());

            // The ship, in the middle of the screen, reached the back buffer.
            ResolveTexture2D screen = new ResolveTexture2D(game.GraphicsDevice, 1280, 720, 1, SurfaceFormat.Color);
            game.GraphicsDevice.ResolveBackBuffer(screen);
            Color[] pixels = new Color[1280 * 720];
            screen.GetData(pixels);
            // Index 360 * 1280 + 640 = 461440 is the centre pixel of the 1280 by 720 frame.
            Assert.Equal(Player.tint, pixels[360 * 1280 + 640]);

            // Pausing must drop the intensity to exactly 1.
            Press(Keys.Escape);
            Assert.Equal(1, bloom.Settings.BloomIntensity);
        }
    }
}
