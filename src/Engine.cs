/*
 * Runs a four-player XNA shooter as a state machine in which `currentState` selects what `Update`
 * and `Draw` do each frame. `LoadContent` builds the shared objects: the title screen, background,
 * camera, four players, wave system, HUD, overlay textures and looping music instances. Each
 * `Update` first polls every gamepad for upgrade flags, joining and opening the menu, then calls
 * `handleMusic`, then runs the branch for the current state, and finally copies each pad into
 * `oldPad`. That last copy makes the next frame's "pressed now but not before" checks work.
 * `handleMusic` compares `currentState` and the wave number against the values it stored on the
 * previous call, and acts once per change.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Notebook_Shooter
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Engine : Microsoft.Xna.Framework.Game
    {
        private const int TargetFrameRate = 60;
        /// <summary>
        /// Size of the back buffer requested in the constructor; `NewEnemyLocation` also uses these
        /// two values as the width and height of the area seen by the camera.
        /// </summary>
        private const int BackBufferWidth = 1280;
        private const int BackBufferHeight = 720;

        /// <summary>
        /// Each value has its own branch in both `Update` and `Draw`; in `handleMusic` only Intro,
        /// Menu, Tutorial and Playing start music, so Trial and Credits are left silent.
        /// </summary>
        public enum GameStates { Intro, Menu, Playing, Trial, Tutorial, Credits };

        /// <summary>
        /// `oldState` holds the state seen by the previous `handleMusic` call, which writes it at
        /// its end; a mismatch is how a state change is detected.
        /// </summary>
        public GameStates currentState;
        public GameStates oldState;

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        public Background backgroundClass;
        public Camera camera;
        public TitleScreen title;
        public WaveSystem waveSystem;
        public Hud hud;

        /// <summary>
        /// Four players created in `LoadContent`; array index, `index` field and body colour all
        /// line up with controller One to Four.
        /// </summary>
        public Player[] player;
        /// <summary>
        /// Only enemies with `isVisible` set are updated and drawn; any visible enemy marks the
        /// wave as still having enemies alive.
        /// </summary>
        public List<Enemy> enemyList = new List<Enemy>();

        /// <summary>
        /// First and second body textures per player, indexed the same as `player`: 0 red, 1 blue,
        /// 2 yellow, 3 green.
        /// </summary>
        public Texture2D[] body1 = new Texture2D[4];
        public Texture2D[] body2 = new Texture2D[4];

        //engine texture stuff.
        public Texture2D backgroundTexture;
        public Texture2D armTexture;
        public Texture2D elg1;
        public Texture2D elg2;
        /// <summary>
        /// Alternates between `elg1` and `elg2` while in the Intro state.
        /// </summary>
        public Texture2D currentIntro;
        public Texture2D fadedBack;
        public Texture2D trial1;

        public SpriteFont MenuFont;
        public SpriteFont hudFont;

        public Texture2D tutorial1Texture;
        public Texture2D tutorial2Texture;
        /// <summary>
        /// Tutorial page shown; A flips between the two pages and leaving from page two resets it
        /// to page one.
        /// </summary>
        public Texture2D currentTutorial;
        public Texture2D creditsTexture;

        public SoundEffect menuLoop;
        public SoundEffect loop1;
        public SoundEffect loop2;
        public SoundEffect loop3;
        public SoundEffect menuError;
        /// <summary>
        /// Looping instances built from the loaded sound effects; `handleMusic` and `MusicSection`
        /// pause and start them, and at most one plays after either method finishes.
        /// </summary>
        SoundEffectInstance loop_1;
        SoundEffectInstance menuLoop_1;
        SoundEffectInstance loop_2;
        SoundEffectInstance loop_3;
        /// <summary>
        /// Wave number seen at the last `handleMusic` call; starting at 1 means wave 1 itself
        /// triggers no music change or extra life.
        /// </summary>
        public int oldWaveNumber = 1;

        /// <summary>
        /// Decremented once per Playing frame by `gameOver` while `isGameOver` is set; at zero or
        /// below the game returns to the menu.
        /// </summary>
        public int gameOverTimer;
        /// <summary>
        /// Frames left before the intro image toggles; reset to 20 at each toggle, so each image
        /// shows for 21 frames.
        /// </summary>
        public int introSwitch;
        /// <summary>
        /// Intro length counted in `Update` calls; pressing A or Start drops it to 1 so the intro
        /// ends on the next frame.
        /// </summary>
        public int introTimer = 400;

        public bool isGameOver;
        public bool firstTime = true;
        /// <summary>
        /// When set, finishing the tutorial returns to the menu instead of starting play, and the
        /// flag is cleared.
        /// </summary>
        public bool howToPlayHit;
        /// <summary>
        /// Set by `goToMenu`; cleared by `gameOver` and by the Trial branch when play starts.
        /// </summary>
        public bool isPaused;
        public float regularDistance = 5;

        /// <summary>
        /// Copied once in `LoadContent`; every title-safe centring below uses this stored copy.
        /// </summary>
        public Viewport viewport;

        /// <summary>
        /// Initializes a new instance of the core. 
        /// </summary>
        public Engine()
        {
            // XNA needs the graphics device manager created in the constructor, before the device
            // exists, so the preferred size set below is applied when the device is created.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // Both handlers write into `hud.gamerTag`, which only exists once `LoadContent` has
            // created the HUD.
            SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);
            // Gamer services, including the sign-in events, `Gamer.SignedInGamers` and `Guide`,
            // need this component registered.
            Components.Add(new GamerServicesComponent(this));
            graphics.PreferredBackBufferWidth = BackBufferWidth;
            graphics.PreferredBackBufferHeight = BackBufferHeight;

        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // A copy of the viewport as it is after the device is created at 1280 by 720.
            viewport = this.GraphicsDevice.Viewport;

            //new title screen
            title = new TitleScreen();
            MenuFont = Content.Load<SpriteFont>("Fonts/SpriteFont1");
            fadedBack = Content.Load<Texture2D>("Background/fadedBack2");
            menuError = Content.Load<SoundEffect>("Sounds/UIerror2");

            //logo texture
            title.logo = Content.Load<Texture2D>("Hud/logo2");
            //faded back
            title.fadedBackround = fadedBack;

            //new background
            backgroundClass = new Background();
            backgroundTexture = Content.Load<Texture2D>("Background/Paper");
            backgroundClass.SetTexture(backgroundTexture);
            backgroundClass.SetPosition(new Vector2(0, 0));
            backgroundClass.SetRotation(0f);

            //making camera
            camera = new Camera();
            // Starting camera position; `gameOver` restores the same value when a game ends.
            camera.Position = new Vector2(561, 1353);

            player = new Player[4];
            armTexture = Content.Load<Texture2D>("Player/arm2");


            body1[0] = Content.Load<Texture2D>("Player/body_red");
            body2[0] = Content.Load<Texture2D>("Player/body_red2");

            body1[1] = Content.Load<Texture2D>("Player/body_blue");
            body2[1] = Content.Load<Texture2D>("Player/body_blue2");

            body1[2] = Content.Load<Texture2D>("Player/body_yellow");
            body2[2] = Content.Load<Texture2D>("Player/body_yellow2");

            body1[3] = Content.Load<Texture2D>("Player/body_green");
            body2[3] = Content.Load<Texture2D>("Player/body_green2");


            //make players
            for (int i = 0; i < 4; i++)
            {
                // Players start hidden and not playing; the join check in `Update` turns them on
                // when their controller presses Start, or A on the title menu.
                player[i] = new Player();
                player[i].SetTexture(armTexture);
                player[i].index = i;
                player[i].bodyTexture1 = body1[i];
                player[i].bodyTexture2 = body2[i];
                player[i].currentTexture = body1[i];
                player[i].SetRotation(MathHelper.ToRadians(90));
                player[i].isPlaying = false;
                player[i].isVisible = false;
                player[i].LoadContent(Content);
                player[i].speed = 5f;
                player[i].turnSpeed = 0.15f;
            }

            // Binds each player to the gamepad it reads in `Update`.
            player[0].controllingPlayer = PlayerIndex.One;
            player[1].controllingPlayer = PlayerIndex.Two;
            player[2].controllingPlayer = PlayerIndex.Three;
            player[3].controllingPlayer = PlayerIndex.Four;

            //wave system
            waveSystem = new WaveSystem();
            // Wave counter anchor: horizontally centred in the title-safe area and 200 pixels
            // below its top.
            waveSystem.countLocation = new Vector2(viewport.TitleSafeArea.X + (viewport.TitleSafeArea.Width / 2), viewport.TitleSafeArea.Y + 200);

            //the hud
            hud = new Hud(viewport);
            hud.LoadContent(Content);
            hudFont = Content.Load<SpriteFont>("Fonts/CountFont");

            //intro stuff
            elg1 = Content.Load<Texture2D>("Intro/elg1");
            elg2 = Content.Load<Texture2D>("Intro/elg2");
            currentIntro = elg1;

            //music mannnnn
            menuLoop = Content.Load<SoundEffect>("Music/dreamy");
            loop1 = Content.Load<SoundEffect>("Music/shortLoop1");
            loop2 = Content.Load<SoundEffect>("Music/longer notes");
            loop3 = Content.Load<SoundEffect>("Music/drumLoop");

            // Each game loop is created paused at 0.3 volume, so nothing sounds until
            // `handleMusic` starts one.
            loop_1 = loop1.CreateInstance();
            loop_1.IsLooped = true;
            loop_1.Pause();
            loop_1.Volume = 0.3f;

            loop_2 = loop2.CreateInstance();
            loop_2.IsLooped = true;
            loop_2.Pause();
            loop_2.Volume = 0.3f;

            loop_3 = loop3.CreateInstance();
            loop_3.IsLooped = true;
            loop_3.Pause();
            loop_3.Volume = 0.3f;

            // The menu loop is left at the default volume, unlike the three game loops.
            menuLoop_1 = menuLoop.CreateInstance();
            menuLoop_1.IsLooped = true;
            menuLoop_1.Pause();


            //last but not least
            trial1 = Content.Load<Texture2D>("Overlays/moneyTrial");
            creditsTexture = Content.Load<Texture2D>("Overlays/credits");
            tutorial1Texture = Content.Load<Texture2D>("Overlays/tutorial1");
            tutorial2Texture = Content.Load<Texture2D>("Overlays/tutorial2");
            // The tutorial always starts on page one.
            currentTutorial = tutorial1Texture;
        }

        void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            // Stores the gamertag in the HUD slot for the controller that signed in; PlayerIndex
            // One to Four cast to 0 to 3.
            hud.gamerTag[(int)e.Gamer.PlayerIndex] = e.Gamer.Gamertag;
        }

        void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            // On sign-out the slot falls back to a numbered label, e.g. PlayerIndex.Two (value 1)
            // gives "Player 2".
            hud.gamerTag[(int)e.Gamer.PlayerIndex] = "Player " + ((int)e.Gamer.PlayerIndex + 1);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {

        }
        /// <summary>
        /// Picks a random point on one edge of a 1280 by 720 rectangle whose top-left corner is
        /// `camera.positionValue`, giving a spawn point on the border of the camera's view.
        /// Example: with the camera at (561, 1353) and edge 2, X is 1841 and Y is in 1353 to 2072.
        /// </summary>
        public Vector2 NewEnemyLocation()
        {
            Random generator = new Random();
            // `Next(1, 5)` returns 1 to 4 and each value selects one edge; the upper bound of
            // every `Next` call here is exclusive.
            int rand = generator.Next(1, 5);
            if (rand == 1)
            {
                // Left edge: fixed camera X, random Y across the view height.
                return new Vector2(camera.positionValue.X, generator.Next(
                    (int)camera.positionValue.Y, (int)camera.positionValue.Y + BackBufferHeight));
            }
            else if (rand == 2)
            {
                // Right edge: camera X + BackBufferWidth.
                return new Vector2(camera.positionValue.X + BackBufferWidth, generator.Next(
                    (int)camera.positionValue.Y, (int)camera.positionValue.Y + BackBufferHeight));
            }
            else if (rand == 3)
            {
                // Top edge: random X across the view width, fixed camera Y.
                return new Vector2(generator.Next((int)camera.positionValue.X,
                    (int)camera.positionValue.X + BackBufferWidth),
                    camera.positionValue.Y);
            }
            else if (rand == 4)
            {
                // Bottom edge: camera Y + BackBufferHeight.
                return new Vector2(generator.Next((int)camera.positionValue.X,
                    (int)camera.positionValue.X + BackBufferWidth),
                    camera.positionValue.Y + BackBufferHeight);
            }
            else
            {
                return new Vector2(1201, 1713);
            }


        }
        /// <summary>
        /// Called once per `Update`, before the state branch. On a state change it pauses every
        /// loop and starts the menu loop for Intro, Menu or Tutorial, or the wave music for
        /// Playing. It then handles wave changes separately, so both can happen in one call.
        /// </summary>
        public void handleMusic()
        {
            // Pausing all four first means only the loop started below is heard after a state
            // change.
            if (currentState != oldState)
            {
                if (loop_1.State == SoundState.Playing)
                {
                    loop_1.Pause();
                }
                if (loop_2.State == SoundState.Playing)
                {
                    loop_2.Pause();
                }
                if (loop_3.State == SoundState.Playing)
                {
                    loop_3.Pause();
                }
                if (menuLoop_1.State == SoundState.Playing)
                {
                    menuLoop_1.Pause();
                }

                // Trial and Credits match no branch here, so they stay silent after the pauses
                // above.
                if (currentState == GameStates.Intro)
                {
                    menuLoop_1.Play();
                }
                else if (currentState == GameStates.Menu)
                {
                    menuLoop_1.Play();
                }
                else if (currentState == GameStates.Playing)
                {
                    MusicSection();
                }
                else if (currentState == GameStates.Tutorial)
                {
                    menuLoop_1.Play();
                }
            }

            // This check does not depend on the state; `MusicSection` pauses everything first, so
            // running it after the state block cannot leave two loops playing.
            if (waveSystem.waveNumber != oldWaveNumber)
            {
                MusicSection();
                // Odd wave numbers give every joined player an extra life, e.g. moving from wave 2
                // to 3 grants one, moving to 4 does not; `oneUpTimer` is set to 160.
                if (waveSystem.waveNumber % 2 == 1)
                {
                    foreach (Player play in player)
                    {
                        if (play.isPlaying == true)
                        {
                            play.lives++;
                            play.oneUpTimer = 160;
                        }
                    }
                }
            }

            // Recorded after both checks so each change is acted on only once.
            oldWaveNumber = waveSystem.waveNumber;
            oldState = currentState;
        }
        /// <summary>
        /// Pauses every loop, then picks one by wave number: 1 to 2 plays `loop_3`, 3 to 4
        /// `loop_1`, 5 to 6 `loop_2`, 7 to 9 `loop_1`, and 10 upward `loop_3`. Example: wave 6
        /// fails the tests for 9 and 6, passes the one for 4, and plays `loop_2`.
        /// </summary>
        public void MusicSection()
        {
            if (loop_1.State == SoundState.Playing)
            {
                loop_1.Pause();
            }
            if (loop_2.State == SoundState.Playing)
            {
                loop_2.Pause();
            }
            if (loop_3.State == SoundState.Playing)
            {
                loop_3.Pause();
            }
            if (menuLoop_1.State == SoundState.Playing)
            {
                menuLoop_1.Pause();
            }

            if (waveSystem.waveNumber > 9)
            {
                loop_3.Play();
            }
            else if (waveSystem.waveNumber > 6)
            {
                loop_1.Play();
            }
            else if (waveSystem.waveNumber > 4)
            {
                loop_2.Play();
            }
            else if (waveSystem.waveNumber > 2)
            {
                loop_1.Play();
            }
            else
            {
                loop_3.Play();
            }
        }
        /// <summary>
        /// Runs each Playing frame while `isGameOver` is set. It counts `gameOverTimer` down, and
        /// when the timer reaches zero it resets the camera, players, waves and title screen and
        /// switches to Menu. The next `handleMusic` call then sees the state change and starts the
        /// menu loop.
        /// </summary>
        public void gameOver()
        {
            gameOverTimer--;
            // Cleared on every call, not only when the countdown ends.
            isPaused = false;

            // `<= 0` also covers a timer that starts at zero or below, which ends on the first
            // call.
            if (gameOverTimer <= 0)
            {
                isGameOver = false;
                currentState = GameStates.Menu;

                camera.Position = new Vector2(561, 1353);

                for (int i = 0; i < 4; i++)
                {
                    // Players are lined up 80 pixels apart, starting 500 pixels right of the
                    // camera and 360 below it; e.g. player 2 goes to (561 + 660, 1353 + 360) =
                    // (1221, 1713). `resetPlayer` runs after the position is set.
                    player[i].SetPosition(new Vector2(camera.Position.X + (500 + (i * 80)), camera.Position.Y + (360)));
                    player[i].resetPlayer();
                }


                waveSystem.resetWaveSystem();
                // The reset is no wave change, so the menu keeps its music.
                oldWaveNumber = waveSystem.waveNumber;

                // Puts the title screen back to its first title menu with a fresh animation.
                title.menuType = TitleScreen.TypeOfMenu.Title;
                title.menuState = TitleScreen.MenuStates.First;
                title.resetAnimation();

                foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                {
                    gamer.Presence.PresenceMode = GamerPresenceMode.TutorialMode;
                }
            }
        }
        /// <summary>
        /// Only changes the state; the music for Playing starts at the next `handleMusic` call.
        /// </summary>
        public void startNewGame()
        {
            currentState = GameStates.Playing;
        }
        /// <summary>
        /// Opens the title menu for the player whose input triggered it. It is called from pause,
        /// Back, the Guide, the end of the tutorial and the credits.
        /// </summary>
        public void goToMenu(Player players)
        {
            currentState = GameStates.Menu;
            title.menuType = TitleScreen.TypeOfMenu.Title;
            title.resetAnimation();

            // The title screen is told which controller and player opened it, along with an input
            // delay value.
            title.currentPlayer = players.controllingPlayer;
            title.player = players;
            title.timeDelayMilliseconds = 600;

            isPaused = true;
        }
        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            try
            {
                // This loop runs in every state, so joining and Back work on any screen.
                foreach (Player play in player)
                {
                    // Each upgrade flag is true only when the player's money covers the cost for
                    // their current level in that weapon's cost table and the level is below 6.
                    if (play.money >= title.pistolCost[play.pistolLevel] && play.pistolLevel < 6)
                    {
                        play.pistolUpgrade = true;
                    }
                    else { play.pistolUpgrade = false; }

                    if (play.money >= title.machineCost[play.machineLevel] && play.machineLevel < 6)
                    {
                        play.machineUpgrade = true;
                    }
                    else { play.machineUpgrade = false; }

                    if (play.money >= title.shotgunCost[play.shotgunLevel] && play.shotgunLevel < 6)
                    {
                        play.shotgunUpgrade = true;
                    }
                    else { play.shotgunUpgrade = false; }

                    if (play.money >= title.rocketCost[play.rocketLevel] && play.rocketLevel < 6)
                    {
                        play.rocketUpgrade = true;
                    }
                    else { play.rocketUpgrade = false; }

                    //join a game.
                    play.pad = GamePad.GetState(play.controllingPlayer);

                    // `pad` was read just above. A player joins on a fresh Start press in any
                    // state, or on a fresh A press while the title menu is showing, but only if
                    // not already playing and lives are not 0. "Fresh" means pressed now and not
                    // pressed in `oldPad`.
                    if (((play.pad.Buttons.Start == ButtonState.Pressed &&
                        play.oldPad.Buttons.Start != ButtonState.Pressed && !play.isPlaying) ||
                        (play.pad.Buttons.A == ButtonState.Pressed && play.oldPad.Buttons.A != ButtonState.Pressed &&
                                title.menuType == TitleScreen.TypeOfMenu.Title && currentState == GameStates.Menu &&
                                !play.isPlaying)) && play.lives != 0)
                    {
                        play.isPlaying = true;
                        play.isVisible = true;
                        play.SetPosition(new Vector2(camera.Position.X +
                                (500 + (play.index * 80)), camera.Position.Y + (360)));
                        // Skipping the rest of this player's iteration stops the same Start press
                        // that joined from also opening the menu.
                        continue;
                    }

                    //back to main menu//start pauses game
                    if (((play.pad.Buttons.Back == ButtonState.Pressed && play.oldPad.Buttons.Back != ButtonState.Pressed) ||
                        (play.pad.Buttons.Start == ButtonState.Pressed &&
                        play.oldPad.Buttons.Start != ButtonState.Pressed && currentState == GameStates.Playing &&
                        !isGameOver)) || Guide.IsVisible && currentState != GameStates.Menu)
                    {
                        // Reached on a fresh Back press in any state, on a fresh Start press while
                        // Playing and not game over, or whenever the Guide overlay is visible
                        // outside the Menu. `&&` binds tighter than `||` in that condition. With
                        // the Guide open, the first player checked triggers this, because the
                        // state is already Menu for the remaining players.
                        goToMenu(play);
                    }
                }

                // Runs before the state branch, so state changes made by the input loop above get
                // their music this frame. Changes made inside the branches below are picked up
                // next frame.
                handleMusic();

                // Presence is set every frame in Menu and Playing, overwriting any mode set
                // elsewhere.
                if (currentState == GameStates.Menu)
                {
                    title.Update(gameTime, this);
                    foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                    {
                        gamer.Presence.PresenceMode = GamerPresenceMode.SurvivalMode;
                    }
                }
                else if (currentState == GameStates.Playing)
                {
                    hud.Update(this);

                    // These are two separate checks, not if and else. On the frame `gameOver`
                    // finishes its reset and clears `isGameOver`, `waveSystem.Update` also runs,
                    // after the reset.
                    if (isGameOver)
                    {
                        gameOver();
                    }
                    if (!isGameOver)
                    {
                        waveSystem.Update(this);
                    }

                    // Reset to false and set true by any visible enemy, so after the loop it says
                    // whether any enemy was visible this frame. `waveSystem.Update` above sees the
                    // value left from the previous frame.
                    waveSystem.enemiesAlive = false;

                    foreach (Enemy enemy in enemyList)
                    {
                        if (enemy.isVisible)
                        {
                            enemy.Update(this);
                            waveSystem.enemiesAlive = true;
                        }
                    }
                    foreach (Player play in player)
                    {
                        if (play.isPlaying)
                        {
                            play.Update(this);
                        }
                    }
                    // Only joined players are updated; players who have not joined do nothing
                    // here.
                    foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                    {
                        gamer.Presence.PresenceMode = GamerPresenceMode.CampaignMode;
                    }
                }
                else if (currentState == GameStates.Trial)
                {
                    // The Trial screen reads the gamepads directly rather than through `pad` and
                    // `oldPad`, so holding B or Y acts on every frame it is held.
                    foreach (Player play in player)
                    {
                        //start a new game
                        if (GamePad.GetState(play.controllingPlayer).Buttons.B == ButtonState.Pressed)
                        {
                            // B leaves the trial screen and goes straight to play.
                            startNewGame();
                            isPaused = false;
                            currentState = GameStates.Playing;
                        }

                        //marketplace
                        if (GamePad.GetState(play.controllingPlayer).Buttons.Y == ButtonState.Pressed)
                        {
                            // Y opens the marketplace. If this controller has a signed-in gamer,
                            // the marketplace opens for that gamer and play starts.
                            SignedInGamer gamer = Gamer.SignedInGamers[play.controllingPlayer];
                            if (gamer != null)
                            {
                                Guide.ShowMarketplace(play.controllingPlayer);
                                startNewGame();
                                isPaused = false;
                                currentState = GameStates.Playing;
                            }
                            else
                            {
                                // Otherwise any signed-in gamer on the four controllers is looked
                                // for, and the last one found is used. With none found, the
                                // sign-in panel is shown with one pane and online profiles only,
                                // provided the Guide is not already open.
                                bool displayShownOnce = false;
                                gamer = null;

                                foreach (Player d in player)
                                {
                                    if (Gamer.SignedInGamers[d.controllingPlayer] != null)
                                    {
                                        gamer = Gamer.SignedInGamers[d.controllingPlayer];
                                    }
                                }

                                if (gamer == null)
                                {
                                    if (displayShownOnce == false && Guide.IsVisible == false)
                                    {
                                        Guide.ShowSignIn(1, true);
                                        displayShownOnce = true;
                                    }
                                    else if (displayShownOnce == true && Guide.IsVisible == false ||
                                        displayShownOnce == false && Guide.IsVisible == false &&
                                        Gamer.SignedInGamers[play.controllingPlayer] != null)
                                    {
                                        Guide.ShowMarketplace(play.controllingPlayer);
                                    }
                                }
                                else
                                {
                                    // A gamer signed in on another controller opens the
                                    // marketplace and play starts, as in the direct case above.
                                    Guide.ShowMarketplace(gamer.PlayerIndex);
                                    startNewGame();
                                    isPaused = false;
                                    currentState = GameStates.Playing;
                                }
                            }
                        }
                    }
                }
                else if (currentState == GameStates.Intro)
                {

                    // Toggles the intro image once the countdown reaches zero, then restarts the
                    // countdown at 20.
                    if (introSwitch <= 0)
                    {
                        if (currentIntro == elg1)
                        {
                            currentIntro = elg2;
                        }
                        else if (currentIntro == elg2)
                        {
                            currentIntro = elg1;
                        }
                        introSwitch = 20;
                    }
                    else
                    {
                        introSwitch--;
                    }

                    // Counts down from 400, so the intro moves to the Menu after 400 frames unless
                    // skipped.
                    introTimer--;
                    if (introTimer <= 0)
                    {
                        currentState = GameStates.Menu;
                    }

                    foreach (Player play in player)
                    {

                        //to continue
                        if (play.pad.Buttons.A == ButtonState.Pressed && play.oldPad.Buttons.A != ButtonState.Pressed ||
                            play.pad.Buttons.Start == ButtonState.Pressed && play.oldPad.Buttons.Start != ButtonState.Pressed)
                        {
                            // Setting 1 rather than 0 lets the decrement on the next frame end the
                            // intro through the normal path.
                            introTimer = 1;
                        }

                    }

                }

                else if (currentState == GameStates.Tutorial)
                {
                    foreach (Player play in player)
                    {
                        if (play.pad.Buttons.A == ButtonState.Pressed && play.oldPad.Buttons.A != ButtonState.Pressed)
                        {

                            // A fresh A press turns page one into page two.
                            if (currentTutorial == tutorial1Texture)
                            {
                                currentTutorial = tutorial2Texture;
                            }
                            else if (currentTutorial == tutorial2Texture)
                            {
                                // Leaving from page two resets the tutorial to page one for the
                                // next visit, then either returns to the menu or starts play,
                                // depending on `howToPlayHit`.
                                currentTutorial = tutorial1Texture;

                                if (howToPlayHit == true)
                                {
                                    howToPlayHit = false;
                                    goToMenu(play);
                                }
                                else
                                {
                                    currentState = GameStates.Playing;
                                }
                            }
                            
                        }
                    }
                }

                else if (currentState == GameStates.Credits)
                {
                    foreach (Player play in player)
                    {
                        // A fresh A press leaves the credits and opens the title menu for that
                        // player.
                        if (play.pad.Buttons.A == ButtonState.Pressed)
                        {
                            if (play.oldPad.Buttons.A != ButtonState.Pressed)
                            {
                                goToMenu(play);
                            }
                        }
                    }
                }
                // Must run after every branch that reads `oldPad`; it saves this frame's pad so
                // the next frame's "not pressed before" checks compare against it.
                foreach (Player p in player)
                {
                    p.oldPad = p.pad;
                }
                base.Update(gameTime);
            }
            catch (Exception)
            {
                throw;
            }
        }
     

        


        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Clears to black each frame before any sprite is drawn.
            GraphicsDevice.Clear(Color.Black);

            try
            {
                // With BackToFront sorting, stacking comes from each draw's layer depth, not from
                // call order; the overlay and text draws here pass 0, the front-most depth in this
                // mode.
                spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);

                if (currentState == GameStates.Menu)
                {
                    title.Draw(gameTime, spriteBatch, MenuFont);
                    drawBackgroundStuff();

                }
                else if (currentState == GameStates.Playing)
                {
                    hud.Draw(spriteBatch, this);
                    backgroundClass.Draw(spriteBatch, camera);

                    waveSystem.Draw(spriteBatch, hudFont);

                    foreach (Player play in player)
                    {
                        if (play.isPlaying)
                        {
                            play.Draw(spriteBatch, camera);
                        }
                    }
                    foreach (Enemy enemy in enemyList)
                    {
                        if (enemy.isVisible)
                        {
                            enemy.Draw(spriteBatch, camera);
                        }
                    }
                    if (isGameOver)
                    {
                        // Half of the measured size as the origin centres the text on the given
                        // point: x 640 is half the 1280 width, and y is the middle of the
                        // title-safe area.
                        Vector2 origin = MenuFont.MeasureString("GAME OVER") / 2;

                        spriteBatch.DrawString(MenuFont,
                         "GAME OVER",
                         new Vector2(640, viewport.TitleSafeArea.Y + (viewport.TitleSafeArea.Height / 2)),
                         Color.Navy, 0, origin, 1f, SpriteEffects.None, 0);

                        // The origin is measured on a fixed one-digit sample. The count shown is
                        // `waveNumber - 1`, e.g. ending on wave 5 shows 4, drawn 60 pixels lower
                        // at 0.6 scale.
                        origin = MenuFont.MeasureString("Waves Cleared- 9") / 2;

                        spriteBatch.DrawString(MenuFont,
                         "Waves Cleared- " + (waveSystem.waveNumber - 1).ToString(),
                         new Vector2(640, viewport.TitleSafeArea.Y + (viewport.TitleSafeArea.Height / 2) + 60),
                         Color.Navy, 0, origin, 0.6f, SpriteEffects.None, 0);
                    }

                }
                else if (currentState == GameStates.Trial)
                {
                    backgroundClass.Draw(spriteBatch, camera);
                    foreach (Player play in player)
                    {
                        if (play.isPlaying)
                        {
                            play.Draw(spriteBatch, camera);
                        }
                    }
                    foreach (Enemy enemy in enemyList)
                    {
                        if (enemy.isVisible)
                        {
                            enemy.Draw(spriteBatch, camera);
                        }
                    }
                    // The destination starts at the title-safe centre and the origin is half the
                    // texture, so the trial overlay is centred at its native size over the scene.
                    spriteBatch.Draw(trial1,
                    new Rectangle(viewport.TitleSafeArea.X + (viewport.TitleSafeArea.Width / 2),
                        viewport.TitleSafeArea.Y + (viewport.TitleSafeArea.Height / 2),
                        trial1.Width, trial1.Height),
                        null, Color.White, 0f,
                        new Vector2(trial1.Width / 2, trial1.Height / 2), SpriteEffects.None, 0);

                }

                else if (currentState == GameStates.Intro)
                {
                    // The intro image keeps its own width but is stretched to the title-safe
                    // height, centred the same way as the other overlays.
                    backgroundClass.Draw(spriteBatch, camera);

                    //the intro image
                    spriteBatch.Draw(currentIntro,
                   new Rectangle(viewport.TitleSafeArea.X + (viewport.TitleSafeArea.Width / 2),
                       viewport.TitleSafeArea.Y + (viewport.TitleSafeArea.Height / 2),
                       currentIntro.Width, viewport.TitleSafeArea.Height),
                       null, Color.White, 0f,
                       new Vector2(currentIntro.Width / 2, currentIntro.Height / 2), SpriteEffects.None, 0);

                }

                else if (currentState == GameStates.Tutorial)
                {
                    drawBackgroundStuff();


                    // The tutorial page and credits are drawn at native size and centred, over the
                    // same background scene the Menu uses.
                    spriteBatch.Draw(currentTutorial,
                   new Rectangle(viewport.TitleSafeArea.X + (viewport.TitleSafeArea.Width / 2),
                       viewport.TitleSafeArea.Y + (viewport.TitleSafeArea.Height / 2),
                       currentTutorial.Width, currentTutorial.Height),
                       null, Color.White, 0f,
                       new Vector2(currentTutorial.Width / 2, currentTutorial.Height / 2), SpriteEffects.None, 0);
                }
                else if (currentState == GameStates.Credits)
                {
                    drawBackgroundStuff();

                    spriteBatch.Draw(creditsTexture,
                   new Rectangle(viewport.TitleSafeArea.X + (viewport.TitleSafeArea.Width / 2),
                       viewport.TitleSafeArea.Y + (viewport.TitleSafeArea.Height / 2),
                       creditsTexture.Width, creditsTexture.Height),
                       null, Color.White, 0f,
                       new Vector2(creditsTexture.Width / 2, creditsTexture.Height / 2), SpriteEffects.None, 0);
                }

                spriteBatch.End();

                base.Draw(gameTime);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Draws the background, joined players and visible enemies with the camera. Menu, Tutorial
        /// and Credits use it as the scene behind their screens, and the Trial branch repeats the
        /// same three steps inline.
        /// </summary>
        public void drawBackgroundStuff()
        {
            backgroundClass.Draw(spriteBatch, camera);

            foreach (Player play in player)
            {
                if (play.isPlaying)
                {
                    play.Draw(spriteBatch, camera);
                }
            }
            foreach (Enemy enemy in enemyList)
            {
                if (enemy.isVisible)
                {
                    enemy.Draw(spriteBatch, camera);
                }
            }
        }
    }
}
