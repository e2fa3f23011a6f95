/*
 * Runs the whole game loop: the constructor registers bloom and particle components, Initialize
 * builds the player, weapon, playing field and state objects, and LoadContent loads textures and
 * per-pixel data before resetting a round through InitializeVariables. Update first runs a short
 * credits timer, then polls storage until the saved high scores and unlocks are loaded, and after
 * that drives the soundtrack, input and slowdown every frame before branching on gameState into
 * menus, gameplay, pause or game over. During gameplay, enemy spawning is keyed to the
 * soundtrack's sixteenth-note position, chord counter and wave number, and score thresholds flag
 * wave transitions back to the soundtrack. Draw renders the scene into an off-screen target, draws
 * that through an edge-highlighting effect, and then draws menus and HUD on top. Many fields are
 * public static and can be reached without an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace wellato
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        public SpriteBatch spriteBatch;
        CalculusWarrior player;
        /// <summary>
        /// viewportRect covers the whole back buffer, while playableRect leaves out the top tenth
        /// of the screen; playableRect's size, scaled by zoomFactor, becomes the playing field.
        /// </summary>
        Rectangle viewportRect, playableRect;
        public static Random random = new Random();
        /// <summary>
        /// Maps NextDouble's [0, 1) onto [min, max). For example, min 2, max 6 and a draw of 0.25
        /// give 2 + 0.25 * 4 = 3.
        /// </summary>
        public static float RandomBetween(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
        Vector2 viewportSize;
        /// <summary>
        /// Scales both the playing field and every sprite scale set here. For example, the player's
        /// 0.7 becomes 0.7 * 1.25 = 0.875.
        /// </summary>
        public static float zoomFactor = 1.25f;
        Weapon playerWeapon;
        Music soundtrack;
        /// <summary>
        /// Score thresholds checked at the end of each gameplay frame. Once the score reaches the
        /// threshold for the current wave, soundtrack.isWaveTransitioning is set. For example, 1500
        /// points in wave 1 starts the move to wave 2.
        /// </summary>
        public int wave2Level = 1500, wave3Level = 5000, wave4Level = 8000, wave5Level = 25000;

        /// <summary>
        /// Registered with DrawOrder 500, so base.Draw runs it after the lower-ordered components.
        /// </summary>
        BloomComponent bloom;

        public static int maxLives;
        public static ExplosionParticleSystem explosion;
        public static PlayerExplosion playerExplosion;
        public static HurtRapperExplosion rapperExplosion;
        public static BulletParticles bulletExplosion;

        /// <summary>
        /// Post-process effect applied to the whole off-screen scene in Draw; its BetweenBeats
        /// parameter follows the slowdown ramp.
        /// </summary>
        Effect spriteEffect;
        Color backgroundColor;
        /// <summary>
        /// Slowdown tint in float form. Update raises or lowers its green and blue parts each frame
        /// within clamps, and backgroundColor is rebuilt from it.
        /// </summary>
        Vector3 backgroundColorVector;

        /// <summary>
        /// True while a slowdown is active. It is copied into the weapon and soundtrack when a
        /// slowdown starts and when it ends.
        /// </summary>
        public static bool slowdownFlag = false;
        List<Enemy> Enemies;
        public static int score;
        /// <summary>
        /// Armed when the slowdown button is pressed near a bar boundary. It turns into
        /// slowdownFlag on the next frame where sixteenthNote is 1.
        /// </summary>
        public static bool preSlowdown;
        /// <summary>
        /// Slowdown charges left in the round. InitializeVariables sets it to 3, and each
        /// activation outside mode 2 spends one.
        /// </summary>
        public static int slowdownAvailable;
        /// <summary>
        /// Seconds spent in the current slowdown. A slowdown may only end once this passes one
        /// second.
        /// </summary>
        public static double slowdownCounter;
        /// <summary>
        /// Ramps between 1 (normal) and 0 (fully slowed). It is sent to the shader as 1 -
        /// slowdownFactor.
        /// </summary>
        float slowdownFactor;
        /// <summary>
        /// Off-screen target the scene is drawn into; ShaderTexture receives its contents each
        /// frame before the effect pass.
        /// </summary>
        RenderTarget2D ShaderRenderTarget;
        Texture2D ShaderTexture;

        /// <summary>
        /// Cycles 1, 2, 3, 0 across trumpet bursts and is handed to newly built trumpets.
        /// </summary>
        public static int trumpetDecider;
        /// <summary>
        /// Position inside the current trumpet burst: 0 during the first spawn, 1 during the
        /// second, and so on.
        /// </summary>
        public static int trumpetOrder;
        public static HighScoreList highScoreList;
        public static bool newScore;
        SpriteFont font;
        HUD hud;

        Sprite starscape1;
        Sprite starscape2;
        PlayingField playingField;
        Color starscape1tint, starscape2tint;
        /// <summary>
        /// Counts passes through the first sixteenth of chord 1, measure 1 in wave 5. It drives the
        /// wave-5 trumpet table, enemy speeds and the one-shot weapon choice.
        /// </summary>
        public static int lastChordCounter;
        /// <summary>
        /// Offset that would bring the player to the viewport centre. UpdateCamera sets it, and it
        /// is added to the playing field and passed to every sprite draw; it is zeroed while paused
        /// or on game over.
        /// </summary>
        public static Vector2 scrollOffset;
        /// <summary>
        /// Soundtrack beat counter saved on pause and written back on resume, because
        /// soundtrack.counter is set to zero while paused.
        /// </summary>
        public double pausedCounter;
        SignedInGamer gamer;
        /// <summary>
        /// storage loads and saves sg across frames. The loaded copy replaces sg once Load reports
        /// loadFinished.
        /// </summary>
        SaveGameStorage storage = new SaveGameStorage();
        SaveGame sg = new SaveGame();

        /// <summary>
        /// Alive counts per enemy type, raised by the Spawn methods and zeroed by
        /// InitializeVariables and whenever the player is down. They are compared with the aliveCap
        /// values in Update.
        /// </summary>
        public static int numberDrumsAlive;
        public static int numberBassAlive;
        public static int numberVocalAlive;
        public static int numberTrumpetAlive;
        public static int numberGuitarAlive;

        /// <summary>
        /// Set through the out parameters of the input checks, so the pad that confirms a menu
        /// choice is the one gameplay, vibration and pause read.
        /// </summary>
        public static PlayerIndex controllingPlayer;
        public static InputState inputState;
        public static GameState gameState;
        /// <summary>
        /// Set from Mode Select: entry 0 gives 1, entry 1 gives 3 and entry 2 gives 2. Mode 2
        /// spends no slowdown charges and skips player collisions. Mode 3 uses the score-based
        /// trumpet table and score-scaled speeds, and never triggers the wave-5 transition.
        /// </summary>
        public static int mode;

        //unlockable modes
        public static bool remixUnlocked;
        public static bool jamUnlocked;
        /// <summary>
        /// Tested on game over to decide whether the unlock flags must be saved, and in
        /// SetMenuState to fade the HUD out instead of leaving the high-score page.
        /// </summary>
        public static bool newModeUnlocked;

        public GamerServicesComponent gamerServices;
        /// <summary>
        /// False until storage reports loadFinished; no gameplay or menu update runs before then.
        /// </summary>
        bool isLoaded = false;

        /// <summary>
        /// Seconds of credits shown; Update counts it up until the main menu has started fading in.
        /// </summary>
        public static float creditsCounter;
        bool creditsDone;
        /// <summary>
        /// Cleared when a typed name holds a character the font cannot draw, or when the keyboard
        /// is cancelled; while it is false, game over reopens the keyboard.
        /// </summary>
        bool validName = true;
        /// <summary>
        /// True while a keyboard input request is outstanding in result; game over polls result
        /// only while this is set.
        /// </summary>
        bool nameRequested = false;
        /// <summary>
        /// True while storage.Save is being retried; it is cleared when saveFinished comes back
        /// true.
        /// </summary>
        bool saveRequested = false;
        /// <summary>
        /// Creates the graphics manager and all components here so they exist before Initialize.
        /// Bloom, particles and gamer services run through the Components collection.
        /// </summary>
        public Game1()
            : base()
        {
            this.graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // Display Settings
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            // Bloom Settings
            this.graphics.MinimumPixelShaderProfile = ShaderProfile.PS_3_0;

            bloom = new BloomComponent(this);
            bloom.DrawOrder = 500;
            Components.Add(bloom);

            explosion = new ExplosionParticleSystem(this, 15);
            explosion.DrawOrder = 2;
            Components.Add(explosion);

            playerExplosion = new PlayerExplosion(this, 1);
            playerExplosion.DrawOrder = 1;
            Components.Add(playerExplosion);

            bulletExplosion = new BulletParticles(this, 10);
            Components.Add(bulletExplosion);

            rapperExplosion = new HurtRapperExplosion(this, 5);
            rapperExplosion.DrawOrder = 3;
            Components.Add(rapperExplosion);

            // With Visible cleared, base.Draw skips these particle systems; Draw calls each one
            // itself at a chosen point in the scene.
            rapperExplosion.Visible = false;
            playerExplosion.Visible = false;
            explosion.Visible = false;
            bulletExplosion.Visible = false;

            // GamerServicesComponent provides networking services.
            gamerServices = new GamerServicesComponent(this);
            Components.Add(gamerServices);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Builds objects that LoadContent fills in. base.Initialize at the end of the method
            // calls LoadContent, so everything must be created first.
            player = new CalculusWarrior();
            playerWeapon = new Weapon();
            

            viewportRect = new Rectangle(0, 0, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            // Starts at 10% of the height and spans the remaining 90%. At 720 pixels high it is
            // 1280 wide and 648 tall, from y = 72.
            playableRect = new Rectangle(0, (int)(.1f * viewportRect.Height), viewportRect.Width, (int)(.9f * viewportRect.Height));
            // The field is the playable area scaled by zoomFactor. For example, 1280 * 1.25 = 1600
            // wide and 648 * 1.25 = 810 tall.
            playingField = new PlayingField((int)(playableRect.Width * zoomFactor), (int)(playableRect.Height * zoomFactor),Content.Load<Texture2D>("Sprites\\border2"));
            
            viewportSize = new Vector2(viewportRect.Width, viewportRect.Height);

            // Created here because InitializeVariables, called from LoadContent, loops over these
            // lists.
            playerWeapon.bullets = new List<Bullet>();
            Enemies = new List<Enemy>();

            soundtrack = new Music();
            bloom.Settings = BloomSettings.PresetSettings[6];
            backgroundColorVector = new Vector3(0, 0, 0);
            starscape1 = new Sprite();
            starscape2 = new Sprite();

            inputState = new InputState();
            gameState = new GameState();

            // In XNA this calls LoadContent and initializes the registered components.
            base.Initialize();
        }

        /// <summary>
        /// Resets everything for a fresh round: alive counts, chain state, the enemy and bullet
        /// pools, player position and scale, slowdown state, score and the soundtrack. It is called
        /// from LoadContent and again each time a mode is picked from Mode Select.
        /// </summary>
        public void InitializeVariables()
        {
            numberDrumsAlive = 0;
            numberBassAlive = 0;
            numberVocalAlive = 0;
            numberTrumpetAlive = 0;
            numberGuitarAlive = 0;
            EnemyDrums.bigChainUp = false;
            // Pooled enemies are only marked dead and stay in the list, so the Spawn methods can
            // reuse them.
            foreach (Enemy n in Enemies)
            {
                n.alive = false;
                n.isHit = false;
                n.previousAlive = false;                    
                if (n.previousAlive != n.alive && n.alive == false) { explosion.AddParticles(n.Position); }
                n.previousAlive = n.alive;
            }
            foreach(Bullet b in playerWeapon.bullets)
            {
                b.alive = false;
            }

            player.rotation = 0;
            player.velocity = new Vector2(0, 0);
            lastChordCounter = 0;
            score = 0;
            slowdownFlag = false;
            preSlowdown = false;
            slowdownFactor = 1.0f;
            slowdownCounter = 0;
            // Each round starts with three slowdown charges.
            slowdownAvailable = 3;
            trumpetDecider = 0;
            player.Scale = 0.7f*Game1.zoomFactor;
            // The player and weapon both start at the viewport centre with no rotation or
            // velocity.
            player.setPosition(viewportRect.Center.X, viewportRect.Center.Y);
            playerWeapon.Scale = 0.7f*Game1.zoomFactor;
            playerWeapon.setPosition(viewportRect.Center.X, viewportRect.Center.Y);
            playerWeapon.rotation = 0;
            // Both starscapes are placed at the playable width and the viewport height.
            starscape1.setPosition(playableRect.Width, viewportRect.Height);
            starscape2.setPosition(playableRect.Width, viewportRect.Height);
            soundtrack.Initialize();
            player.Initialize();
            playingField.Initialize(viewportRect);
            newScore = false;
            
            // Static enemy state is reset last, after the pools have been cleared.
            Enemy.Initialize();
        }

        /// <summary>
        /// Builds a render target matching the back buffer's size, format and multisampling, so the
        /// off-screen scene can be drawn back at the origin one-to-one.
        /// </summary>
        public static RenderTarget2D CloneRenderTarget(GraphicsDevice device, int numberLevels)
        {
            return (new RenderTarget2D(device, device.PresentationParameters.BackBufferWidth, device.PresentationParameters.BackBufferHeight, numberLevels, device.DisplayMode.Format, device.PresentationParameters.MultiSampleType, device.PresentationParameters.MultiSampleQuality));
        }


        /// <summary>
        /// Stops all four chord cues immediately so none keeps sounding as the game closes.
        /// </summary>
        protected override void OnExiting(object sender, EventArgs args)
        {
            soundtrack.chord1.Stop(AudioStopOptions.Immediate);
            soundtrack.chord2.Stop(AudioStopOptions.Immediate);
            soundtrack.chord3.Stop(AudioStopOptions.Immediate);
            soundtrack.chord4.Stop(AudioStopOptions.Immediate);
            base.OnExiting(sender, args);
        }
        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // The HUD takes this font, and game over also uses the font's Characters set to reject
            // names it cannot draw.
            font = Content.Load<SpriteFont>("Fonts\\GameFont");
            hud = new HUD(font);

            hud.titleTexture = Content.Load<Texture2D>("Sprites\\title");
            hud.logoTexture = Content.Load<Texture2D>("Sprites\\companylogo");

             player.LoadContent(Content,"Sprites\\calculuswarrior3 copy");
            // Copies the player texture into a width * height colour array, row by row;
            // IntersectPixels reads it for per-pixel collision.
            player.textureData = new Color[player.mSpriteTexture.Width * player.mSpriteTexture.Height];
            player.mSpriteTexture.GetData(player.textureData);

            hud.playerTexture = player.mSpriteTexture;
            hud.slowdownTexture = Content.Load<Texture2D>("Sprites\\clock");
            hud.controllerTexture = Content.Load<Texture2D>("Sprites\\controls");
            hud.jamControllerTexture = Content.Load<Texture2D>("Sprites\\jamcontrols");
            playerWeapon.LoadContent(Content,"Sprites\\calculuswarrior3 copy");

            // Texture and pixel data for each enemy type are held in static fields, one copy per
            // class, and every instance's collision test reads it.
            EnemyBass.bassTexture = Content.Load<Texture2D>("Sprites\\enemybass");
            EnemyBass.classTextureData = new Color[EnemyBass.bassTexture.Width * EnemyBass.bassTexture.Height];
            EnemyBass.bassTexture.GetData(EnemyBass.classTextureData);

            EnemyDrums.drumsTexture = Content.Load<Texture2D>("Sprites\\enemydrums");
            EnemyDrums.classTextureData = new Color[EnemyDrums.drumsTexture.Width * EnemyDrums.drumsTexture.Height];
            EnemyDrums.drumsTexture.GetData(EnemyDrums.classTextureData);

            EnemyTrumpet.trumpetTexture = Content.Load<Texture2D>("Sprites\\enemytrumpet");
            EnemyTrumpet.classTextureData = new Color[EnemyTrumpet.trumpetTexture.Width * EnemyTrumpet.trumpetTexture.Height];
            EnemyTrumpet.trumpetTexture.GetData(EnemyTrumpet.classTextureData);


            EnemyVocal.vocalTexture = Content.Load<Texture2D>("Sprites\\enemyvocal");
            EnemyVocal.classTextureData = new Color[EnemyVocal.vocalTexture.Width * EnemyVocal.vocalTexture.Height];
            EnemyVocal.vocalTexture.GetData(EnemyVocal.classTextureData);


            EnemyGuitar.guitarTexture = Content.Load<Texture2D>("Sprites\\enemyguitar");
            EnemyGuitar.classTextureData = new Color[EnemyGuitar.guitarTexture.Width * EnemyGuitar.guitarTexture.Height];
            EnemyGuitar.guitarTexture.GetData(EnemyGuitar.classTextureData);


            Bullet.bulletTexture = Content.Load<Texture2D>("Sprites\\bullet");
            Bullet.textureData = new Color[Bullet.bulletTexture.Width * Bullet.bulletTexture.Height];
            Bullet.bulletTexture.GetData(Bullet.textureData);

            spriteEffect = Content.Load<Effect>("Effects\\HighlightEdges");

            // ViewportSize is set once; only BetweenBeats changes per frame.
            spriteEffect.Parameters["ViewportSize"].SetValue(viewportSize);

            // The scene target and ShaderTexture share the back buffer's size and format, so the
            // texture read back each frame covers the full screen.
            ShaderRenderTarget = CloneRenderTarget(graphics.GraphicsDevice, 1);
            ShaderTexture = new Texture2D(base.GraphicsDevice, ShaderRenderTarget.Width, ShaderRenderTarget.Height, 1, TextureUsage.None, ShaderRenderTarget.Format);

            starscape1.LoadContent(Content, "Sprites\\starscape1");
            starscape2.LoadContent(Content, "Sprites\\starscape2");

            gameState.texture = Content.Load<Texture2D>("Sprites\\transition");
            gameState.howToEnemies = Content.Load<Texture2D>("Sprites\\howtoplayenemies");
            gameState.howToPlayer = Content.Load<Texture2D>("Sprites\\howtoplayplayer");
            gameState.howToScore = Content.Load<Texture2D>("Sprites\\howtoplayscore");
            gameState.howToSlowdown = Content.Load<Texture2D>("Sprites\\howtoplayslowdown");
            
            // InitializeVariables needs the loaded textures and the sized viewport.
            // ResetElapsedTime keeps the time spent loading out of the first frame's elapsed time.
            InitializeVariables();
            ResetElapsedTime();

            soundtrack.playIntro();
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }
        /// <summary>
        /// Returns the axis-aligned box around a rectangle after a transform by taking the min and
        /// max of its four transformed corners. For example, rectangle (0, 0, 10, 20) rotated 90
        /// degrees about Z maps its corners to (0, 0), (0, 10), (-20, 0) and (-20, 10), giving
        /// (-20, 0, 20, 10) apart from float rounding.
        /// </summary>
        public static Rectangle CalculateBoundingRectangle(Rectangle rectangle,
                                                   Matrix transform)
        {
            // Get all four corners in local space
            Vector2 leftTop = new Vector2(rectangle.Left, rectangle.Top);
            Vector2 rightTop = new Vector2(rectangle.Right, rectangle.Top);
            Vector2 leftBottom = new Vector2(rectangle.Left, rectangle.Bottom);
            Vector2 rightBottom = new Vector2(rectangle.Right, rectangle.Bottom);

            // Transform all four corners into world space
            Vector2.Transform(ref leftTop, ref transform, out leftTop);
            Vector2.Transform(ref rightTop, ref transform, out rightTop);
            Vector2.Transform(ref leftBottom, ref transform, out leftBottom);
            Vector2.Transform(ref rightBottom, ref transform, out rightBottom);

            // Find the minimum and maximum extents of the rectangle in world space
            Vector2 min = Vector2.Min(Vector2.Min(leftTop, rightTop),
                                      Vector2.Min(leftBottom, rightBottom));
            // Width and height are truncated to int after subtracting, so fractional extents round
            // toward zero.
            Vector2 max = Vector2.Max(Vector2.Max(leftTop, rightTop),
                                      Vector2.Max(leftBottom, rightBottom));

            // Return that as a rectangle
            return new Rectangle((int)min.X, (int)min.Y,
                                 (int)(max.X - min.X), (int)(max.Y - min.Y));
        }

        /// <summary>
        /// Per-pixel collision test. It walks every pixel of A, finds the matching pixel of B
        /// through A's transform times the inverse of B's, and returns true at the first pair where
        /// both alpha values are non-zero. Zero width or height returns false, and the worst case
        /// costs widthA * heightA steps.
        /// </summary>
        public static bool IntersectPixels(Matrix transformA, int widthA, int heightA, Color[] dataA, Matrix transformB, int widthB, int heightB, Color[] dataB)
        {
            // Maps A's local pixel coordinates straight into B's local pixel coordinates.
            Matrix transformAToB = transformA * Matrix.Invert(transformB);

            // Moving one pixel along A's row or column moves B's position by these fixed vectors,
            // so the loops add them instead of transforming every pixel.
            Vector2 yStepB = Vector2.TransformNormal(Vector2.UnitY, transformAToB);
            Vector2 xStepB = Vector2.TransformNormal(Vector2.UnitX, transformAToB);

            // Where A's pixel (0, 0) lands in B; each row starts from here plus one yStepB per
            // row.
            Vector2 yPosB = Vector2.Transform(Vector2.Zero, transformAToB);

            for (int yA = 0; yA < heightA; yA++)
            {
                Vector2 posB = yPosB;

                for (int xA = 0; xA < widthA; xA++)
                {
                    // Rounds to the nearest texel of B; positions outside B are skipped, not
                    // clamped.
                    int xB = (int)Math.Round(posB.X);
                    int yB = (int)Math.Round(posB.Y);

                    if (0 <= xB && xB < widthB &&
                        0 <= yB && yB < heightB)
                    {
                        // Both arrays are row-major, so pixel (x, y) sits at x + y * width.
                        Color colorA = dataA[xA + yA * widthA];
                        Color colorB = dataB[xB + yB * widthB];

                        if (colorA.A != 0 && colorB.A != 0)
                        {
                            return true;
                        }
                    }

                    posB += xStepB;
                }

                yPosB += yStepB;
            }

            return false;
        }
        
        /// <summary>
        /// Reuses the first dead enemy whose ID is "Drums" by calling Reset, or builds a new one if
        /// none is dead, so the pool only grows when every drum is alive. The alive count rises in
        /// both cases.
        /// </summary>
        public void SpawnEnemyDrums()
        {
            bool found = false;
            foreach (Enemy e in Enemies)
            {
                if (e.ID.Equals("Drums") && e.alive == false)
                {
                    e.isSpawning = true;
                    e.Reset(playingField,player);
                    found = true;
                    numberDrumsAlive++;
                    break;
                }
            }

            if (found == false)
            {
                EnemyDrums e2 = new EnemyDrums(playingField,player);
                // New drums are scaled to 0.4 * 1.25 = 0.5.
                e2.Scale = 0.4f * Game1.zoomFactor;
                e2.isSpawning = true;
                Enemies.Add(e2);
                numberDrumsAlive++;
            }
        }
        /// <summary>
        /// Same pool-or-create pattern as the drums, matched on the ID "Bass"; only a newly built
        /// bass gets its rotation set to 0 here.
        /// </summary>
        public void SpawnEnemyBass()
        {
            bool found = false;
            foreach (Enemy e in Enemies)
            {
                if (e.ID.Equals("Bass") && e.alive == false)
                {
                    e.isSpawning = true;
                    e.Reset(playingField, player);
                    found = true;
                    numberBassAlive++;
                    break;
                }
            }

            if (found == false)
            {
                EnemyBass e2 = new EnemyBass(playingField, player);
                e2.Scale = 0.4f * Game1.zoomFactor;
                 e2.isSpawning = true;
                e2.rotation = 0;
                Enemies.Add(e2);
                numberBassAlive++;
            }
        }
        /// <summary>
        /// Same pool-or-create pattern, matched on "Vocal". New vocals are drawn at 1.25, the
        /// largest scale among the enemies.
        /// </summary>
        public void SpawnEnemyVocal()
        {
            bool found = false;
            foreach (Enemy e in Enemies)
            {
                if (e.ID.Equals("Vocal") && e.alive == false)
                {
                    e.isSpawning = true;
                    e.Reset(playingField, player);
                    found = true;
                    numberVocalAlive++;
                    break;
                }
            }

            if (found == false)
            {
                EnemyVocal e2 = new EnemyVocal(playingField, player);
                e2.Scale = 1f * Game1.zoomFactor;
                e2.isSpawning = true;
                Enemies.Add(e2);
                numberVocalAlive++;
            }
        }
        /// <summary>
        /// Same pool-or-create pattern, matched on "Trumpet". decider reaches only the constructor
        /// of a new trumpet; a reused one is Reset without it.
        /// </summary>
        public void SpawnEnemyTrumpet(int decider)
        {
            bool found = false;
            foreach (Enemy e in Enemies)
            {
                if (e.ID.Equals("Trumpet") && e.alive == false)
                {
                    e.isSpawning = true;
                    e.Reset(playingField, player);
                    found = true;
                    numberTrumpetAlive++;
                    break;
                }
            }

            if (found == false)
            {
                EnemyTrumpet e2 = new EnemyTrumpet(playingField, player, decider);
                e2.Scale = 0.35f * Game1.zoomFactor;
                e2.isSpawning = true;
                Enemies.Add(e2);
                numberTrumpetAlive++;
            }
        }
        /// <summary>
        /// Same pool-or-create pattern, matched on "Guitar", with new guitars scaled to 0.45 *
        /// 1.25.
        /// </summary>
        public void SpawnEnemyGuitar()
        {
            bool found = false;
            foreach (Enemy e in Enemies)
            {
                if (e.ID.Equals("Guitar") && e.alive == false)
                {
                    e.isSpawning = true;
                    e.Reset(playingField, player);
                    found = true;
                    numberGuitarAlive++;
                    break;
                }
            }

            if (found == false)
            {
                EnemyGuitar e2 = new EnemyGuitar(playingField, player);
                e2.Scale = 0.45f * Game1.zoomFactor;
                e2.isSpawning = true;
                Enemies.Add(e2);
                numberGuitarAlive++;
            }
        }
        /// <summary>
        /// Moves the menu to page s. Entering "Mode Select" restarts the HUD counter. While the
        /// high-score page shows with a new unlock pending, the unlock notice is cleared and the
        /// HUD fades out instead of changing page. The Bass cue plays in every case.
        /// </summary>
        public void SetMenuState(String s)
        {
            if (s.Equals("Mode Select"))
            {
                hud.counter = 0;
                hud.counterUp = true;
            }

            if (gameState.isHighScores && newModeUnlocked)
            {
                newModeUnlocked = false;
                gameState.HUDFadeOut = true;
            }
            else
            {
                gameState.SetMenuState(s, Guide.IsTrialMode);
            }
            soundtrack.Bass();
        }
        public void SetGameState(String s)
        {
            gameState.SetState(s);
        }
        /// <summary>
        /// Scrolls on an axis only while the player is at least 30% of a screen span from both
        /// field edges on that axis; otherwise the offset on that axis is zero. At 1280x720 that
        /// margin is 384 pixels horizontally and 216 vertically, because the vertical test uses the
        /// viewport height, not the playable height.
        /// </summary>
        private void UpdateCamera()
        {
            if ((player.Position.X - playingField.Left >= 0.3f * playableRect.Width && playingField.Right - player.Position.X >= 0.3f * playableRect.Width))
            { scrollOffset.X = viewportRect.Center.X - player.Position.X; }
            else
            { scrollOffset.X = 0; }

            if (player.Position.Y - playingField.Top >= 0.3f * viewportRect.Height && playingField.Bottom - player.Position.Y >= 0.3f * viewportRect.Height)
            { scrollOffset.Y = viewportRect.Center.Y - player.Position.Y; }
            else
            { scrollOffset.Y = 0; }
        }
        /// <summary>
        /// Handles menu input each frame on the main menu and the pause menu: moving the selection,
        /// backing out, paging How to Play and confirming entries. Confirmations are ignored while
        /// the HUD is fading in or out.
        /// </summary>
        private void UpdateMenuStates()
        {
            
            // Up is blocked on the high-score, controls and how-to-play pages, and at index 0.
            if (inputState.IsMenuUp(null) && gameState.GetMenuSelected() > 0 && !gameState.isHighScores && !gameState.isControls && !gameState.isHowToPlay)
            {
                gameState.SetMenuSelected(gameState.GetMenuSelected() - 1);
                soundtrack.playVibes();
                if (gameState.isMainMenu && gameState.isBase)
                {
                    hud.counterUp = true;
                }
                if (gameState.isModeSelect)
                {
                    hud.counter = 0;
                    hud.counterUp = true;
                }
            }
            else if ((gameState.isBase && inputState.IsMenuDown(null) && ((Guide.IsTrialMode == true && gameState.GetMenuSelected() < 4) || (Guide.IsTrialMode == false && gameState.GetMenuSelected() < 3))) || (gameState.isHelpOptions && inputState.IsMenuDown(null) && gameState.GetMenuSelected() < 2) || (gameState.isModeSelect && inputState.IsMenuDown(null) && gameState.GetMenuSelected() < 2 && !gameState.isHighScores && !gameState.isControls && !gameState.isHowToPlay))
            {
                gameState.SetMenuSelected(gameState.GetMenuSelected() + 1);
                soundtrack.playVibes();
                if (gameState.isMainMenu && gameState.isBase)
                {
                    hud.counterUp = true;
                }
                else if (gameState.isModeSelect)
                {
                    hud.counterUp = true;
                    hud.counter = 0;
                }
            }

            // While paused, the pause button or cancel on the base page resumes play and restores
            // the saved beat counter; return keeps the same press from being handled again below.
            if (gameState.isPaused)
                if (inputState.IsPauseGame(controllingPlayer) || (gameState.isBase && inputState.IsMenuCancel(controllingPlayer, out controllingPlayer)))
                {
                    SetGameState("Gameplay");
                    SetMenuState("Base");
                    soundtrack.counter = pausedCounter;
                    return;
                }

            // Because && binds tighter than ||, this reads as (main menu and cancel from any pad)
            // or (paused and cancel from the controlling pad). Cancel returns sub-pages to Base,
            // and Controls or How to Play to Help/Options.
            if (gameState.isMainMenu && inputState.IsMenuCancel(null, out controllingPlayer) || (gameState.isPaused && inputState.IsMenuCancel(controllingPlayer, out controllingPlayer)))
            {
                if (gameState.isHighScores || gameState.isHelpOptions || gameState.isModeSelect)
                {
                    SetMenuState("Base");
                }
                if (gameState.isControls || gameState.isHowToPlay)
                {
                    SetMenuState("Help/Options");
                }
            }
            else if (gameState.isHowToPlay)
            {
                // On How to Play, A shows page 1 and X shows page 0; the click sound is skipped
                // during a fade, but the page still changes.
                if ((gameState.isMainMenu && inputState.IsNewButtonPress(Buttons.A, null, out controllingPlayer)) || (gameState.isPaused && inputState.IsNewButtonPress(Buttons.A, controllingPlayer, out controllingPlayer)))
                {
                    if (!gameState.HUDFadeIn && !gameState.HUDFadeOut)
                    {
                        soundtrack.playVibes();
                    }
                    gameState.SetHowToPlayPage(1);
                }
                else if ((gameState.isMainMenu && inputState.IsNewButtonPress(Buttons.X, null, out controllingPlayer)) || (gameState.isPaused && inputState.IsNewButtonPress(Buttons.X, controllingPlayer, out controllingPlayer)))
                {
                    if (!gameState.HUDFadeIn && !gameState.HUDFadeOut)
                    {
                        soundtrack.playVibes();
                    }
                    gameState.SetHowToPlayPage(0);
                }
            }
            else if ((gameState.isMainMenu && inputState.IsMenuSelect(null, out controllingPlayer)) || (gameState.isPaused && inputState.IsMenuSelect(controllingPlayer, out controllingPlayer)))
            {
                if (!gameState.HUDFadeIn && !gameState.HUDFadeOut)
                {
                    if (gameState.isBase)
                    {
                        // Entry 0 opens Mode Select from the main menu and resumes play, restoring
                        // the beat counter, from the pause menu.
                        if (gameState.GetMenuSelected() == 0)
                        {
                            if (gameState.isMainMenu)
                            {
                                SetMenuState("Mode Select");
                            }
                            if (gameState.isPaused)
                            {
                                soundtrack.counter = pausedCounter;
                                SetGameState("Gameplay");
                            }
                        }
                        else if (gameState.GetMenuSelected() == 1)
                        {
                            SetMenuState("Help/Options");
                        }
                        else if (gameState.GetMenuSelected() == 2)
                        {
                            SetMenuState("High Scores");
                        }
                        else if (gameState.GetMenuSelected() == 3 && Guide.IsTrialMode)
                        {
                            gamer = Gamer.SignedInGamers[controllingPlayer];
                            if (gamer != null && gamer.Privileges.AllowPurchaseContent && !Guide.IsVisible)
                            {
                                Guide.ShowMarketplace(controllingPlayer);
                            }
                            else if (!Guide.IsVisible)
                            {
                                Guide.ShowSignIn(1, true);
                            }
                        }
                        else if ((gameState.GetMenuSelected() == 4 && Guide.IsTrialMode == true) || (gameState.GetMenuSelected() == 3 && Guide.IsTrialMode == false))
                        {
                            if (gameState.isPaused)
                            {
                                SetGameState("Main Menu");
                            }
                            else if (gameState.isMainMenu)
                            {
                                Exit();
                                return;
                            }
                        }
                    }
                    else if (gameState.isModeSelect)
                    {
                        // Each mode resets the round before switching to gameplay. Entries 1 and 2
                        // need their unlock flag and a full version, so a locked entry does
                        // nothing.
                        if (gameState.GetMenuSelected() == 0)
                        {
                            mode = 1;
                            InitializeVariables();
                            SetGameState("Gameplay");
                            SetMenuState("Base");
                        }
                        if (gameState.GetMenuSelected() == 1 && remixUnlocked && !Guide.IsTrialMode)
                        {
                            mode = 3;
                            InitializeVariables();
                            SetGameState("Gameplay");
                            SetMenuState("Base");
                        }
                        else if (gameState.GetMenuSelected() == 2 && jamUnlocked && !Guide.IsTrialMode)
                        {
                            mode = 2;
                            InitializeVariables();
                            SetGameState("Gameplay");
                            SetMenuState("Base");
                        }
                    }
                    else if (gameState.isHelpOptions)
                    {
                        // Help/Options entries map to How to Play, Controls and back to Base, in
                        // that order.
                        if (gameState.GetMenuSelected() == 0)
                        {
                            SetMenuState("How to Play");
                        }
                        if (gameState.GetMenuSelected() == 1)
                        {
                            SetMenuState("Controls");
                        }
                        else if (gameState.GetMenuSelected() == 2)
                        {
                            SetMenuState("Base");
                        }

                    }
                    else if (gameState.isHighScores)
                    {
                        SetMenuState("Base");
                    }
                    else if (gameState.isControls)
                    {
                        SetMenuState("Help/Options");
                    }

                }
            }


        }

         /// <summary>
         /// Pending keyboard-input request, kept across frames and polled with IsCompleted until
         /// the dialog returns.
         /// </summary>
         IAsyncResult result;

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Credits phase: after 4 seconds the state switches to Main Menu on every frame, and
            // the phase ends once the main menu's HUD fade-in is under way. Only the menu and HUD
            // updates at the end of Update run meanwhile.
            if (!creditsDone)
            {
                bloom.Settings.BloomIntensity = 1;
                creditsCounter +=(float) gameTime.ElapsedGameTime.TotalSeconds;
                if (creditsCounter >= 4)
                {
                    SetGameState("Main Menu");
                }
                if (gameState.HUDFadeIn && gameState.isMainMenu)
                {
                    creditsDone = true;
                }
            }
            else
            {
                if (!isLoaded)
                {
                    // Load is called once per frame until loadFinished. With no saved list, a
                    // fresh list and locked modes are used; otherwise the saved list and unlock
                    // flags are adopted.
                    storage.Load();
                    if (storage.loadFinished)
                    {
                        sg = storage.storageSG;

                        if (sg.highScoreList == null)
                        {
                            highScoreList = new HighScoreList();
                            remixUnlocked = false;
                            jamUnlocked = false;
                        }
                        else
                        {
                            highScoreList = sg.highScoreList;
                            remixUnlocked = sg.remixUnlocked;
                            jamUnlocked = sg.jamUnlocked;
                        }

                        isLoaded = true;
                    }
                }
                else
                {
                    // The soundtrack and input are updated before anything reads the beat position
                    // or button presses this frame.
                    soundtrack.Update(gameTime, player);
                    inputState.Update();

                    if (gameState.isGameplay)
                    {
                        // Bloom and rumble pulse with the beat. Intensity is 2 + t^3 * 6, so t =
                        // 0.5 gives 2.75. Wave 1 follows the bar position; later waves follow the
                        // quarter-note position with sharper rumble curves (t^5 from wave 4, 0.5 *
                        // t^4 otherwise).
                        if (soundtrack.waveNumber == 1)
                        { bloom.Settings.BloomIntensity = 2f + (float)Math.Pow(soundtrack.betweenBars(), 3) * 6f; if (gameState.isGameplay) { GamePad.SetVibration(controllingPlayer, (float)Math.Pow(soundtrack.betweenBars(), 3) * 1f * 0.2f, (float)Math.Pow(soundtrack.betweenBars(), 2) * 1f * 0.4f); } }
                        else if (soundtrack.waveNumber >= 4)
                        { bloom.Settings.BloomIntensity = 2f + (float)Math.Pow(soundtrack.betweenQuarters(), 3) * 6f; if (gameState.isGameplay) { GamePad.SetVibration(controllingPlayer, (float)Math.Pow(soundtrack.betweenQuarters(), 5), (float)Math.Pow(soundtrack.betweenQuarters(), 5)); } }
                        else { bloom.Settings.BloomIntensity = 2f + (float)Math.Pow(soundtrack.betweenQuarters(), 3) * 6f; if (gameState.isGameplay) { GamePad.SetVibration(controllingPlayer, (float)Math.Pow(soundtrack.betweenQuarters(), 4) * 0.5f, (float)Math.Pow(soundtrack.betweenQuarters(), 4) * 0.5f); } }


                    }
                    else { bloom.Settings.BloomIntensity = 1f; GamePad.SetVibration(controllingPlayer, 0, 0); }
                    // The slowdown button (right trigger or Space) is only accepted on sixteenths
                    // 16, 1 or 0, when no slowdown is running, during gameplay and with charges
                    // left; it only arms preSlowdown.
                    if (inputState.IsNewButtonPress(Buttons.RightTrigger, controllingPlayer, out controllingPlayer) || inputState.IsNewKeyPress((Keys.Space), controllingPlayer, out controllingPlayer))
                    {
                        if (soundtrack.sixteenthNote == 1 || soundtrack.sixteenthNote == 16 || soundtrack.sixteenthNote == 0)
                        {
                            if (slowdownFlag == false && gameState.isGameplay && slowdownAvailable > 0)
                            {
                                preSlowdown = true;
                            }
                        }
                    }
                    // Activation waits for sixteenth 1. A press on 16 fires when the count wraps
                    // to 1, and a press on 1 fires in the same frame because this check comes
                    // after the press check.
                    if (preSlowdown == true && soundtrack.sixteenthNote == 1)
                    {

                        preSlowdown = false;
                        slowdownFlag = true;
                        playerWeapon.slowdownFlag = true;
                        soundtrack.slowdownFlag = true;
                        if (mode != 2) { slowdownAvailable--; }
                        slowdownCounter = 0;
                        soundtrack.playSlowDown();
                    }
                    // Reads as (slowing, the sixteenth just changed to 1, and more than a second
                    // has passed) or not in gameplay. So a slowdown lasts at least one second and
                    // ends on the first new sixteenth 1 after that; leaving gameplay always ends
                    // it.
                    if (slowdownFlag == true && soundtrack.sixteenthNote != soundtrack.previousSixteenthNote && soundtrack.sixteenthNote == 1 && slowdownCounter > 1 || !gameState.isGameplay)
                    {

                        slowdownFlag = false;
                        playerWeapon.slowdownFlag = false;
                        soundtrack.slowdownFlag = false;

                    }
                    // These ramps step once per frame, not per second. slowdownFactor takes 200
                    // frames to fall from 1 to 0 and 10 frames to recover, and the tint rises
                    // 0.008 green and 0.005 blue per frame up to its clamps.
                    if (slowdownFlag)
                    {
                        soundtrack.BPM = 90;
                        backgroundColorVector.Y += 0.008f;
                        backgroundColorVector.Z += 0.005f;
                        slowdownFactor -= 0.005f;
                        slowdownCounter += gameTime.ElapsedGameTime.TotalSeconds;
                        soundtrack.playSlowedDown();
                    }
                    else
                    {
                        slowdownFactor += 0.1f;
                        soundtrack.BPM = 120;
                        backgroundColorVector.Y -= 0.008f;
                        backgroundColorVector.Z -= 0.005f;
                    }
                    // Clamps keep BPM within 90 to 120, the tint within 0.1 green and 0.07 blue,
                    // and slowdownFactor within 0 to 1.
                    soundtrack.BPM = MathHelper.Clamp(soundtrack.BPM, 90, 120);
                    backgroundColorVector.Y = MathHelper.Clamp(backgroundColorVector.Y, 0, 0.1f);
                    backgroundColorVector.Z = MathHelper.Clamp(backgroundColorVector.Z, 0, 0.07f);
                    slowdownFactor = MathHelper.Clamp(slowdownFactor, 0, 1);
                    backgroundColor = new Color(backgroundColorVector);
                    // The shader receives 0 at normal speed, rising toward 1 as a slowdown
                    // deepens.
                    spriteEffect.Parameters["BetweenBeats"].SetValue(1 - slowdownFactor);

                    if (gameState.isMainMenu)
                    {
                        UpdateMenuStates();
                    }
                    else if (gameState.isGameplay)
                    {

                        // The camera is updated after the player moves, so this frame's scroll
                        // follows the new position.
                        player.Update(gameTime, soundtrack, controllingPlayer);
                        UpdateCamera();
                        // Resumes at most one paused chord per frame, the first paused one in
                        // order 1 to 4.
                        if (soundtrack.chord1.IsPaused) { soundtrack.chord1.Resume(); }
                        else if (soundtrack.chord2.IsPaused) { soundtrack.chord2.Resume(); }
                        else if (soundtrack.chord3.IsPaused) { soundtrack.chord3.Resume(); }
                        else if (soundtrack.chord4.IsPaused) { soundtrack.chord4.Resume(); }
                        playingField.center += scrollOffset;
                        // Star alpha runs 0.15 + 0.3 * smooth, so 0.5 from the bar curve gives
                        // 0.3; the two layers use different curves.
                        starscape1tint = new Color(1, 1, 1, 0.15f + 0.3f * soundtrack.betweenBarsSmooth());
                        starscape2tint = new Color(1, 1, 1, 0.15f + 0.3f * soundtrack.betweenBarsSmoothAlternate());
                        if (soundtrack.getSixteenth() == 1 && soundtrack.chordCounter == 1 && soundtrack.measureNumber == 1 && soundtrack.waveNumber == 5)
                        {
                            lastChordCounter++;
                        }
                        // Gameplay proper only runs while the player is alive and has finished
                        // spawning; otherwise the else branch clears the field.
                        if (player.alive && !player.isSpawning)
                        {
                            if (player.isHit == false)
                            {
                                // The one-shot weapon is used in wave 1, in wave 3 outside its
                                // opening chord, once lastChordCounter reaches 3, and in mode 3
                                // outside the opening chord; every other case uses the normal fire
                                // update.
                                if (soundtrack.waveNumber == 1 || (soundtrack.waveNumber == 3 && soundtrack.initChord == false) || lastChordCounter >= 3 || (mode == 3 && soundtrack.initChord == false))
                                {
                                    playerWeapon.UpdateOneShot(gameTime, player, Content, soundtrack, controllingPlayer);
                                }
                                else
                                {
                                    playerWeapon.Update(gameTime, player, Content, soundtrack, controllingPlayer);
                                }
                            }
                            player.Position.X = MathHelper.Clamp(player.Position.X, playingField.Left, playingField.Right);
                            player.Position.Y = MathHelper.Clamp(player.Position.Y, playingField.Top, playingField.Bottom);
                            
                            
                            // Bullet hits use rectangle overlap only, with no pixel test. The
                            // break stops a bullet at the first live, settled, unhit enemy it
                            // touches, so one bullet hits at most one enemy.
                            foreach (Bullet bullet in playerWeapon.bullets)
                            {
                                bullet.updateBullets(playingField, soundtrack,viewportRect);
                                if (bullet.alive)
                                {
                                    foreach (Enemy enemy in Enemies)
                                    {
                                        if (enemy.isHit == false && enemy.isSpawning == false && enemy.alive == true && enemy.rect.Intersects(bullet.rect))
                                        {
                                            enemy.isHit = true;
                                            bullet.alive = false;
                                            break;
                                        }
                                    }
                                }
                            }
                            // spawnCount and aliveCap are reused for every enemy type. In each
                            // block, spawnCount is how many enemies to spawn in one burst and
                            // aliveCap is the alive-count cap that gates the burst. Each block below
                            // reassigns both before its own spawn check. When no branch matches,
                            // the previous block's values carry over.
                            int spawnCount = 0, aliveCap = 0;

                            // Drum table. Wave 1 spawns 3 once score reaches 500, wave 2 spawns 5
                            // except in measure 2 of its transition, and wave 4 spawns 8 except in
                            // measure 2 of its transition or in chord 1 of its opening. Wave 5
                            // matches no branch and keeps 0 and 0.
                            if (soundtrack.waveNumber == 1 && score >= 500) { spawnCount = 3; aliveCap = 3; }
                            else if (soundtrack.waveNumber == 1) { spawnCount = 0; aliveCap = 0; }
                            else if (soundtrack.waveNumber == 2 && !(soundtrack.isWaveTransitioning && soundtrack.measureNumber == 2)) { spawnCount = 5; aliveCap = 10; }
                            else if (soundtrack.waveNumber == 3) { spawnCount = 0; aliveCap = 0; }
                            else if (soundtrack.waveNumber == 4 && ((soundtrack.isWaveTransitioning && soundtrack.measureNumber == 2) || (soundtrack.initChord == false && soundtrack.chordCounter == 1))) { spawnCount = 0; aliveCap = 0; }
                            else if (soundtrack.waveNumber == 4) { spawnCount = 8; aliveCap = 20; }

                            // Drums spawn on sixteenth 11 of chords 2 and 4. The cap gates the
                            // burst, not the total: with 10 drums alive in wave 2, a burst of 5
                            // still runs and gives 15.
                            if (soundtrack.getSixteenth() == 11)
                            {
                                if (soundtrack.chordCounter == 2 || soundtrack.chordCounter == 4)
                                {
                                    if (numberDrumsAlive <= aliveCap)
                                    {
                                        // Drums spawn spawnCount at a time, but only while
                                        // numberDrumsAlive is at or under the cap.
                                        for (int i = 1; i <= spawnCount; i++)
                                        {
                                            SpawnEnemyDrums();
                                        }
                                    }
                                }
                            }

                            // Bass table, two per burst in most waves. Wave 4 spawns none during
                            // its opening chord.
                            if (soundtrack.waveNumber == 1) { spawnCount = 2; aliveCap = 8; }
                            else if (soundtrack.waveNumber == 2) { spawnCount = 2; aliveCap = 10; }
                            else if (soundtrack.waveNumber == 3) { spawnCount = 5; aliveCap = 15; }
                            else if (soundtrack.waveNumber == 4 && soundtrack.initChord == true) { spawnCount = 2; aliveCap = 10; }
                            else if (soundtrack.waveNumber == 4 && soundtrack.initChord == false) { spawnCount = 0; aliveCap = 0; }
                            else if (soundtrack.waveNumber == 5) { spawnCount = 2; aliveCap = 6; }

                            // Bass spawns on sixteenth 3 of every chord when at or under the cap.
                            if (soundtrack.getSixteenth() == 3 && numberBassAlive <= aliveCap)
                            {

                                for (int i = 1; i <= spawnCount; i++)
                                {
                                    SpawnEnemyBass();
                                }
                            }
                            // Vocal table. Wave 2 spawns a single vocal only in measure 2 of its
                            // transition, and the final else makes sure values never carry over
                            // into the trumpet check.
                            if (soundtrack.waveNumber == 1) { spawnCount = 0; aliveCap = 0; }
                            else if (soundtrack.waveNumber == 2 && soundtrack.isWaveTransitioning && soundtrack.measureNumber == 2) { spawnCount = 1; aliveCap = 1; }
                            else if (soundtrack.waveNumber == 2) { spawnCount = 0; aliveCap = 0; }
                            else if (soundtrack.waveNumber == 3) { spawnCount = 2; aliveCap = 3; }
                            else if (soundtrack.waveNumber == 4 && ((soundtrack.isWaveTransitioning && soundtrack.measureNumber == 2) || (soundtrack.initChord == false && soundtrack.chordCounter == 1))) { spawnCount = 0; aliveCap = 0; }
                            else if (soundtrack.waveNumber == 4) { spawnCount = 2; aliveCap = 4; }
                            else { spawnCount = 0; aliveCap = 0; }

                            // Vocals spawn only on sixteenth 11 of chord 4 and use a strict cap:
                            // in wave 3 with 2 alive the cap of 3 lets a burst of 2 through,
                            // giving 4.
                            if (soundtrack.getSixteenth() == 11 && soundtrack.chordCounter == 4)
                            {

                                if (numberVocalAlive < aliveCap)
                                {
                                    for (int i = 1; i <= spawnCount; i++)
                                    {
                                        SpawnEnemyVocal();
                                    }
                                }
                            }

                            // Trumpet table. Mode 3 scales with score alone, from 2 per burst at
                            // 5000 to 6 at 20000. Other modes use the wave and lastChordCounter.
                            // In wave 2 below 3000 points no branch matches, so the vocal values
                            // carry over: one trumpet in measure 2 of the transition, none
                            // otherwise.
                            if (mode == 3)
                            {
                                if (score >= 20000) { spawnCount = 6; aliveCap = 18; }
                                else if (score >= 15000) { spawnCount = 4; aliveCap = 18; }
                                else if (score >= 10000) { spawnCount = 3; aliveCap = 15; }
                                else if (score >= 5000) { spawnCount = 2; aliveCap = 12; }
                                else { spawnCount = 0; aliveCap = 0; }
                            }
                           
                            else if (soundtrack.waveNumber == 1) { spawnCount = 0; aliveCap = 0; }
                            else if (soundtrack.waveNumber == 2 && !(soundtrack.isWaveTransitioning && soundtrack.measureNumber == 2) && score >= 3000) { spawnCount = 1; aliveCap = 4; }
                            else if (soundtrack.waveNumber == 3) { spawnCount = 0; aliveCap = 0; }
                            else if (soundtrack.waveNumber == 4 && score >= 15000) { spawnCount = 2; aliveCap = 8; }
                            
                            else if (soundtrack.waveNumber == 5 && lastChordCounter < 2) { spawnCount = 4; aliveCap = 15; }
                            else if (lastChordCounter == 2) { spawnCount = 5; aliveCap = 20; }
                            else if (lastChordCounter > 2) { spawnCount = 6; aliveCap = 35; }

                            else if (soundtrack.waveNumber == 4) { spawnCount = 0; aliveCap = 0; }

                            // Trumpets spawn on sixteenths 2 and 11. Each burst shares one random
                            // spawnLocation kept at least 400 pixels from the right edge and 300
                            // from the bottom. trumpetDecider advances before the spawns, so from
                            // 0 the bursts use 1, 2, 3, 0, and it advances even when spawnCount is
                            // 0.
                            if (soundtrack.getSixteenth() == 2 || soundtrack.getSixteenth() == 11)
                            {
                                if (numberTrumpetAlive <= aliveCap)
                                {
                                    EnemyTrumpet.spawnLocation.X = (float)(Enemy.random.NextDouble() * (playingField.width - (400))) + playingField.Left;
                                    EnemyTrumpet.spawnLocation.Y = (float)(Enemy.random.NextDouble() * (playingField.height - (300))) + playingField.Top;
                                    trumpetOrder = 0;
                                    trumpetDecider++;
                                    if (trumpetDecider >= 4) { trumpetDecider = 0; }
                                    for (int i = 1; i <= spawnCount; i++)
                                    {
                                        SpawnEnemyTrumpet(trumpetDecider);
                                        trumpetOrder++;
                                    }


                                }
                            }


                            // Guitar table. Wave 3 spawns 2 only in chord 4 of measure 2 of its
                            // transition, and wave 4 spawns 3 outside its transition and opening
                            // chord.
                            if (soundtrack.waveNumber == 1) { spawnCount = 0; aliveCap = 0; }
                            else if (soundtrack.waveNumber == 2) { spawnCount = 0; aliveCap = 0; }
                            else if (soundtrack.waveNumber == 3 && soundtrack.isWaveTransitioning && soundtrack.measureNumber == 2 && soundtrack.chordCounter == 4) { spawnCount = 2; aliveCap = 2; }
                            else if (soundtrack.waveNumber == 3) { spawnCount = 0; aliveCap = 0; }
                            else if (soundtrack.waveNumber == 4 && ((soundtrack.isWaveTransitioning && soundtrack.measureNumber == 2) || (soundtrack.initChord == false && soundtrack.chordCounter == 1))) { spawnCount = 0; aliveCap = 0; }
                            else if (soundtrack.waveNumber == 4) { spawnCount = 3; aliveCap = 3; }
                            else if (soundtrack.waveNumber == 5) { spawnCount = 0; aliveCap = 0; }

                            // Guitars spawn on sixteenth 11 of chords 1 and 3, with a strict cap.
                            if (soundtrack.getSixteenth() == 11 && numberGuitarAlive < aliveCap)
                            {
                                if (soundtrack.chordCounter == 1 || soundtrack.chordCounter == 3)
                                {
                                    for (int i = 1; i <= spawnCount; i++)
                                    {
                                        SpawnEnemyGuitar();
                                    }
                                }
                            }

                            // A kill flagged by justKilled adds one to the small chain and is
                            // consumed so it counts once.
                            if (EnemyDrums.justKilled)
                            {
                                EnemyDrums.smallChain++;
                                EnemyDrums.justKilled = false;
                            }

                            EnemyDrums.setBigChainUp(soundtrack);


                            // The small chain resets at the same sixteenth-11 points of chords 2
                            // and 4 where drums spawn.
                            if (soundtrack.getSixteenth() == 11)
                            {
                                if (soundtrack.chordCounter == 2 || soundtrack.chordCounter == 4)
                                {
                                    EnemyDrums.smallChain = 0;
                                }
                            }

                            // At sixteenth 1 of chords 1 and 3 the big chain grows, with a cymbal,
                            // if bigChainUp is still set, and resets to 0 if not. It is then
                            // re-armed for the next window, so only code clearing it between these
                            // points stops the chain.
                            if (soundtrack.getSixteenth() == 1)
                            {
                                if (soundtrack.chordCounter == 1 || soundtrack.chordCounter == 3)
                                {
                                    if (EnemyDrums.bigChainUp == true)
                                    {
                                        EnemyDrums.bigChain++;
                                        soundtrack.playCymbal();
                                    }
                                    else
                                    {
                                        EnemyDrums.bigChain = 0;
                                    }
                                    EnemyDrums.bigChainUp = true;
                                }
                            }




                            // Updates, clamps and collides live enemies, ramps their speed toward
                            // the slowdown state, and handles per-wave speed changes and death
                            // explosions for every pooled enemy.
                            if (Enemies.Count > 0)
                            {
                                foreach (Enemy enemy in Enemies)
                                {
                                    if (enemy.alive)
                                    {
                                        enemy.update(playingField, soundtrack, gameTime, player);
                                        // Guitars are left free to leave the playing field; every
                                        // other type is clamped to its edges.
                                        if (enemy.ID != "Guitar")
                                        {
                                            enemy.Position.X = MathHelper.Clamp(enemy.Position.X, playingField.Left, playingField.Right);
                                            enemy.Position.Y = MathHelper.Clamp(enemy.Position.Y, playingField.Top, playingField.Bottom);
                                        }
                                        // The cheap rectangle test runs before the per-pixel test.
                                        // Mode 2 skips player hits altogether.
                                        if (player.alive && !player.isSpawning && !enemy.isHit && !enemy.isSpawning && mode != 2 && enemy.rect.Intersects(player.rect) && IntersectPixels(enemy.Transform, enemy.mSpriteTexture.Width, enemy.mSpriteTexture.Height, enemy.textureData, player.Transform, player.mSpriteTexture.Width, player.mSpriteTexture.Height, player.textureData))
                                        {
                                            player.isHit = true;
                                        }
                                        // speedVariable eases by 0.3 per frame toward the slow or
                                        // fast end of the clamp below.
                                        if (slowdownFlag)
                                        { enemy.speedVariable -= 0.3f; }
                                        else
                                        { enemy.speedVariable += 0.3f; }


                                    }
                                    // In wave 5 trumpets and bass speed up in steps as
                                    // lastChordCounter grows. This is applied to dead pooled
                                    // enemies too, so reused ones come back at the new speed.
                                    if (soundtrack.waveNumber == 5)
                                    {
                                        if (enemy.ID.Equals("Trumpet") || enemy.ID.Equals("Bass"))
                                        {
                                            if (lastChordCounter < 2) { enemy.trueSpeed = 2.3f * zoomFactor; }
                                            else if (lastChordCounter == 2) { enemy.trueSpeed = 2.8f * zoomFactor; }
                                            else { enemy.trueSpeed = 3.3f * zoomFactor; }
                                        }
                                    }
                                    // Speed is clamped between a third of trueSpeed and trueSpeed,
                                    // each times zoomFactor. With trueSpeed 2 that is 0.833 to
                                    // 2.5. Mode 3 first adds score * 0.00001, so 20000 points adds
                                    // 0.2.
                                    if (mode != 3) { enemy.speedVariable = MathHelper.Clamp(enemy.speedVariable, enemy.trueSpeed / 3f * zoomFactor, enemy.trueSpeed * zoomFactor); }
                                    else { enemy.speedVariable = MathHelper.Clamp(enemy.speedVariable, (enemy.trueSpeed + score * 0.00001f) / 3f * zoomFactor, (enemy.trueSpeed + score * 0.00001f) * zoomFactor); }

                                    // On the frame the wave changes, every pooled enemy gains 0.1
                                    // trueSpeed and 0.25 turnSpeed once; previousWave is updated
                                    // only after this loop, so all enemies see the change.
                                    if (soundtrack.waveNumber != soundtrack.previousWave)
                                    {
                                        enemy.trueSpeed += 0.1f;
                                        enemy.turnSpeed += 0.25f;
                                    }
                                    // An explosion is spawned only on the frame an enemy goes from
                                    // alive to dead, and only if its rectangle lies fully inside
                                    // the viewport.
                                    if (enemy.previousAlive != enemy.alive && enemy.alive == false && viewportRect.Contains(enemy.rect)) { explosion.AddParticles(enemy.Position); }
                                    enemy.previousAlive = enemy.alive;
                                }
                            }


                            if (soundtrack.waveNumber != soundtrack.previousWave)
                            {
                                soundtrack.previousWave = soundtrack.waveNumber;
                            }


                            // Each threshold flags a transition only from its own wave, and mode 3
                            // never leaves wave 4 through score.
                            if (score >= wave2Level && soundtrack.waveNumber == 1) { soundtrack.isWaveTransitioning = true; }
                            if (score >= wave3Level && soundtrack.waveNumber == 2) { soundtrack.isWaveTransitioning = true; }
                            if (score >= wave4Level && soundtrack.waveNumber == 3) { soundtrack.isWaveTransitioning = true; }
                            if (score >= wave5Level && soundtrack.waveNumber == 4 && mode != 3) { soundtrack.isWaveTransitioning = true; }

                        }

                        else
                        {
                            // While the player is dead or respawning, every enemy and bullet is
                            // cleared and the alive counts are zeroed. Enemies that were alive
                            // explode as they go, and the player is held at the centre with no
                            // motion.
                            EnemyDrums.bigChainUp = false;
                            foreach (Enemy enemy in Enemies)
                            {

                                enemy.alive = false;
                                enemy.isHit = false;
                                if (enemy.previousAlive != enemy.alive && enemy.alive == false) { explosion.AddParticles(enemy.Position); }
                                enemy.previousAlive = enemy.alive;
                            }
                            foreach (Bullet bullet in playerWeapon.bullets)
                            {
                                bullet.alive = false;
                            }
                            numberBassAlive = 0;
                            numberDrumsAlive = 0;
                            numberVocalAlive = 0;
                            numberTrumpetAlive = 0;
                            numberGuitarAlive = 0;





                            player.Update(gameTime, soundtrack, controllingPlayer);
                            player.Position = new Vector2(viewportRect.Center.X, viewportRect.Center.Y);
                            playerWeapon.Position = player.Position;
                            player.rotation = 0;
                            player.velocity = new Vector2(0, 0);
                        }
                        // Counts as disconnected only if the pad was connected before and is not
                        // now, so a pad that never connected does not pause the game.
                        bool disconnected = !GamePad.GetState(controllingPlayer).IsConnected && inputState.GamePadWasConnected[(int)controllingPlayer];
                        // Pausing also happens when the window loses focus. The beat counter is
                        // saved and zeroed so resuming can restore it.
                        if (inputState.IsPauseGame(controllingPlayer) || !IsActive || disconnected)
                        {
                            SetGameState("Paused");
                            // The soundtrack counter is parked here and restored from pausedCounter
                            // on resume. That keeps the beat position across the pause.
                            pausedCounter = soundtrack.counter;
                            soundtrack.counter = 0;

                        }
                    }
                    else if (gameState.isPaused)
                    {
                        // Pauses at most one chord per frame, the first playing one in order 1 to
                        // 4.
                        if (soundtrack.chord1.IsPlaying) { soundtrack.chord1.Pause(); }
                        else if (soundtrack.chord2.IsPlaying) { soundtrack.chord2.Pause(); }
                        else if (soundtrack.chord3.IsPlaying) { soundtrack.chord3.Pause(); }
                        else if (soundtrack.chord4.IsPlaying) { soundtrack.chord4.Pause(); }
                        scrollOffset = new Vector2(0, 0);
                        GamePad.SetVibration(controllingPlayer, 0, 0);
                        // Bloom decays 3% per frame down to 1; from 8 that takes about 68 frames.
                        bloom.Settings.BloomIntensity *= 0.97f;
                        bloom.Settings.BloomIntensity = MathHelper.Clamp(bloom.Settings.BloomIntensity, 1, 20);
                        UpdateMenuStates();
                    }
                    else if (gameState.isGameOver)
                    {
                        // Game over runs every frame: it reopens the keyboard after an invalid
                        // name, collects a pending name, retries the save, and handles the confirm
                        // press.
                        gamer = Gamer.SignedInGamers[controllingPlayer];
                        scrollOffset = new Vector2(0, 0);
                        GamePad.SetVibration(controllingPlayer, 0, 0);
                        int newRank;
                        // newRank is recomputed every frame. Only mode 1 asks the list for a
                        // place; other modes use -1, which the checks below treat as no place.
                        if (mode == 1)
                        {
                            newRank = highScoreList.NewScore(score);
                        }
                        else
                        {
                            newRank = -1;
                        }
                        // After a rejected or cancelled name, the keyboard reopens with an error
                        // prompt, prefilled with the Gamertag when a gamer is signed in.
                        if (!validName)
                        {
                            if (!Guide.IsVisible)
                            {
                                if (gamer == null)
                                {
                                    result = Guide.BeginShowKeyboardInput(controllingPlayer, "Invalid Name!", "Please enter your name using standard characters only.", "", null, null);
                                    nameRequested = true;

                                }
                                else
                                {
                                    result = Guide.BeginShowKeyboardInput(controllingPlayer, "Invalid Name!", "Please enter your name using standard characters only.", gamer.Gamertag, null, null);
                                    nameRequested = true;
                                }
                            }
                        }
                        
                       
                        if(nameRequested)
                        {
                            // A name is valid only if the font can draw every character. A
                            // cancelled dialog (null) counts as invalid and reopens the keyboard
                            // next frame, while an empty name passes the check.
                            if (result.IsCompleted)
                            {
                                String name = Guide.EndShowKeyboardInput(result);
                                validName = true;
                                if (name == null) { validName = false; }
                                else
                                {
                                    foreach (char letter in name)
                                    {
                                        if (!(font.Characters.Contains(letter)))
                                        {
                                            validName = false;
                                        }
                                    }
                                }
                                if (validName)
                                {
                                    // Mode 3 keeps a single best score; other modes insert the
                                    // name at newRank.
                                    if (mode == 3)
                                    { highScoreList.remixHighScore.SetHighScore(name, score); }
                                    else
                                    { highScoreList.SetNewScore(name, score, newRank); }
                                    
                                    newScore = false;
                                    nameRequested = false;
                                    
                                    sg.highScoreList = highScoreList;
                                    // Unlock flags are copied into the save only when a new mode
                                    // was unlocked this round.
                                    if (newModeUnlocked)
                                    {
                                        sg.jamUnlocked = jamUnlocked;
                                        sg.remixUnlocked = remixUnlocked;
                                    }
                                    // saveFinished is cleared first so the save loop below waits
                                    // for this save, not a previous one.
                                    saveRequested = true;
                                    storage.saveFinished = false;
                                }
                                else
                                {
                                    nameRequested = false;
                                }
                               
                            }
                        }

                        // Save is retried every frame until saveFinished; then the game goes to
                        // the main menu on the high-score page.
                        if (saveRequested)
                        {
                            storage.Save(sg);
                            if (storage.saveFinished)
                            {
                                saveRequested = false;
                                SetGameState("Main Menu");
                                SetMenuState("High Scores");
                            }
                            
                        }
                        if (inputState.IsMenuSelect(controllingPlayer, out controllingPlayer))
                        {
                            // A qualifying score (a place in mode 1, or beating the single best in
                            // mode 3) asks for a name, but only in the full version, once per
                            // newScore, with no request open and the Guide hidden.
                            if ((newRank > -1 || (mode == 3 && score > highScoreList.remixHighScore.score)) && newScore == true && !Guide.IsTrialMode && !nameRequested && !Guide.IsVisible)
                            {
                                if (gamer == null)
                                {
                                    result = Guide.BeginShowKeyboardInput(controllingPlayer, "Name", "Please enter your name.", "", null, null);
                                    nameRequested = true;

                                }
                                else
                                {
                                    result = Guide.BeginShowKeyboardInput(controllingPlayer, "Name", "Please enter your name.", gamer.Gamertag, null, null);
                                    nameRequested = true;
                                }
                            }
                            else if (Guide.IsTrialMode || newScore == false || newRank == -1)
                            {
                                if (!saveRequested && !nameRequested)
                                {
                                    if (newModeUnlocked)
                                    {
                                        sg.jamUnlocked = jamUnlocked;
                                        sg.remixUnlocked = remixUnlocked;
                                        saveRequested = true;
                                        storage.saveFinished = false;
                                    }
                                    else
                                    {
                                        SetGameState("Main Menu");
                                    }
                                    
                                }
                            }
                        }
                    }
                }
            }

            // Menu animation runs in every state but gameplay, including the credits phase; the
            // HUD updates every frame.
            if (!gameState.isGameplay) { gameState.UpdateMenus(Guide.IsTrialMode); }
            hud.Update(this, soundtrack, player, gameTime);

            base.Update(gameTime);
        }

       
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Keeps the current target so it can be restored once the scene has been drawn
            // off-screen.
            RenderTarget2D previousRenderTarget = (RenderTarget2D)base.GraphicsDevice.GetRenderTarget(0);
            base.GraphicsDevice.SetRenderTarget(0, ShaderRenderTarget);
            // The clear colour carries the slowdown tint.
            graphics.GraphicsDevice.Clear(backgroundColor);

            // Bullet particles are drawn first, under the background layers.
            bulletExplosion.Draw(gameTime);

            spriteBatch.Begin();
            
            // The starscapes scroll at 0.3 and 0.4 of the camera offset for parallax. Mode 3 tints
            // them with beat-driven blends of the HUD colours instead of fading their alpha.
            if (mode != 3)
            {
                starscape1.Draw(spriteBatch, starscape1tint, scrollOffset * 0.3f);
                starscape2.Draw(spriteBatch, starscape2tint, scrollOffset * 0.4f);
            }
            else
            {
                starscape1.Draw(spriteBatch, Color.Lerp(hud.color, hud.titleColorAlt, soundtrack.betweenBarsSmooth()), scrollOffset * 0.3f);
                starscape2.Draw(spriteBatch, Color.Lerp(hud.color, hud.titleColorAlt, soundtrack.betweenBarsSmoothAlternate()), scrollOffset * 0.4f);
            }
            playingField.Draw(spriteBatch, Color.Lerp(hud.color, hud.titleColorAlt, soundtrack.betweenBarsSmooth()));
            
            spriteBatch.End();


            

            // Explosion particles go between the background and the sprites.
            explosion.Draw(gameTime);
            playerExplosion.Draw(gameTime);
            rapperExplosion.Draw(gameTime);


            // Bullets, then enemies, then the player, so the player is drawn on top.
            spriteBatch.Begin();
            foreach (Bullet bullet in playerWeapon.bullets)
            {
                if (bullet.alive && bullet.visible)
                {
                    bullet.Draw(spriteBatch, scrollOffset);
                }
            }
            if (Enemies.Count > 0)
            {
                foreach (Enemy enemy in Enemies)
                {
                    if (enemy.alive)
                    { enemy.Draw(spriteBatch, enemy.tint, scrollOffset); }
                }
            }
            if (player.alive)
            {
                player.Draw(spriteBatch, player.tint, scrollOffset);
                
            }

            spriteBatch.End();
           

            // The scene target is unset before GetTexture is read, which XNA requires before a
            // render target's contents can be used as a texture.
            graphics.GraphicsDevice.SetRenderTarget(0,previousRenderTarget);
            ShaderTexture = ShaderRenderTarget.GetTexture();


            // With Immediate sort mode the effect pass begun below applies to the single
            // full-screen draw, and blend None replaces whatever was in the back buffer.
            spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.None);
            spriteEffect.Begin();
            spriteEffect.CurrentTechnique.Passes[0].Begin();

            spriteBatch.Draw(ShaderTexture, Vector2.Zero, Color.White);
            spriteBatch.End();


            spriteEffect.CurrentTechnique.Passes[0].End();
            spriteEffect.End();

            // Menus and HUD are drawn after the effect pass, so the edge highlighting does not
            // touch them.
            spriteBatch.Begin();
            gameState.Draw(spriteBatch, viewportRect);
            hud.Draw(spriteBatch, viewportRect, soundtrack);
            gameState.DrawHUD(spriteBatch, viewportRect);
            spriteBatch.End();

            // On the main menu and game-over screens the player explosion is drawn again above the
            // HUD.
            if (gameState.isMainMenu || gameState.isGameOver)
            {
                playerExplosion.Draw(gameTime);
            }

            // base.Draw then draws the visible registered components, such as the bloom with
            // DrawOrder 500.
            base.Draw(gameTime);
        }
       
        
    }
}
