/*
 * Drives a five-entry menu that works both as the title screen and, while the game is paused, as a
 * per-player weapon upgrade shop. Each Update reads keyboard and gamepad input into request flags,
 * holds actions back behind a shared millisecond countdown, slides the menu in from the right,
 * rewrites the entry labels and colors for the active menu type, and then lets the highlighted
 * entry handle navigation or selection. A selection changes the Engine's state, starts a game,
 * exits, or calls buyUpgrade, which spends the current player's money and raises one weapon level.
 * Draw renders only the positions, sizes, colors and strings that the last Update left in the
 * fields.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Notebook_Shooter
{
    public class TitleScreen
    {
        /// <summary>
        /// Which of the five rows is highlighted; the same five rows are reused by both menu types,
        /// so First is "Play" on the title menu and the pistol on the upgrade menu.
        /// </summary>
        public enum MenuStates { First, Second, Third, Fourth, Fifth };
        /// <summary>
        /// Title shows the main menu with the logo; Upgrade shows prices for the player in
        /// currentPlayer and is only entered from the title menu while the game is paused.
        /// </summary>
        public enum TypeOfMenu { Title, Upgrade };
        /// <summary>
        /// Keyboard snapshot taken at the start of each Update; arrow keys are read as held (level)
        /// state, so repeats are limited only by timeDelayMilliseconds.
        /// </summary>
        public KeyboardState keys = Keyboard.GetState();
        /// <summary>
        /// Copied from keys at the end of every Update.
        /// </summary>
        public KeyboardState oldKeys = Keyboard.GetState();
        public MenuStates menuState;
        public TypeOfMenu menuType;
        /// <summary>
        /// The five row labels; Update overwrites all of them every frame from the menu type, so
        /// these initial values matter only before the first Update.
        /// </summary>
        public String firstString = "Play";
        public String secondString = "Upgrade";
        public String thirdString = "How To Play";
        public String fourthString = "Credits";
        public String fifthString = "Exit";
        /// <summary>
        /// Shared x position of every drawn element; it starts off to the right at 1280 and is
        /// moved left 30 per Update until the slide stops.
        /// </summary>
        public int AllX = 1280;
        /// <summary>
        /// True while the slide-in animation runs; resetAnimation turns it back on so the menu
        /// slides in again after a menu or player change.
        /// </summary>
        public bool isMovingLeft = true;
        /// <summary>
        /// Per-frame input flags, cleared and rebuilt at the start of every Update from all
        /// players' gamepads; selectRequested is edge-triggered, the directions are held state.
        /// </summary>
        public bool upRequested, downRequested, selectRequested, leftRequested, rightRequested;
        /// <summary>
        /// Purchase input for the upgrade shop, read only from currentPlayer's gamepad and only
        /// while the game is paused; upgrSelect is held state, so a held A or Start repeats a
        /// purchase once the countdown runs out.
        /// </summary>
        public bool upgrUp, upgrDown, upgrSelect;
        /// <summary>
        /// Text scale of each row, chosen per highlighted row in the menuState switch so the
        /// highlighted row pulses and rows shrink with distance from it.
        /// </summary>
        public float FirstSize;
        public float SecondSize;
        public float ThirdSize;
        public float FourthSize;
        public float FifthSize;
        public String titleString;
        /// <summary>
        /// Vertical position of each row, also chosen per highlighted row so the rows spread out
        /// around the larger highlighted text.
        /// </summary>
        public int FirstY;
        public int SecondY;
        public int ThirdY;
        public int FourthY;
        public int FifthY;
        /// <summary>
        /// Whose upgrades are shown; kept in step with player when switching with left/right, and
        /// shown in the upgrade title as "Player One's Upgrades" and so on.
        /// </summary>
        public PlayerIndex currentPlayer;
        /// <summary>
        /// The player whose levels and money the upgrade shop reads and changes; the Upgrade branch
        /// of Update dereferences it, so it must already be set when the upgrade menu opens.
        /// </summary>
        public Player player;
        /// <summary>
        /// Gray on the title menu while the game is not paused, marking the "Upgrade" row as
        /// unavailable; it is used as that row's color through machineColor.
        /// </summary>
        public Color upgradeColor = Color.White;
        /// <summary>
        /// Colors of rows one to four; in the upgrade menu each turns gray when the player's
        /// matching upgrade flag is false.
        /// </summary>
        public Color pistolColor = Color.White;
        public Color machineColor = Color.White;
        public Color shotgunColor = Color.White;
        public Color rocketColor = Color.White;
        /// <summary>
        /// Scale of the highlighted row, pulsed between about 0.7 and 0.9 by handleSelectionStrobe.
        /// </summary>
        public float selectionSize = 0.9f;
        /// <summary>
        /// Fixed scales for rows one, two, three and four steps away from the highlighted row.
        /// </summary>
        public float big = 0.6f;
        public float medium = 0.5f;
        public float small = 0.4f;
        public float smallest = 0.3f;
        /// <summary>
        /// Direction of the pulse; starting false with selectionSize at 0.9 means the highlight
        /// first shrinks.
        /// </summary>
        public bool gettingBigger = false;
        /// <summary>
        /// Only written by buyUpgrade, which sets the matching one to "----" once that weapon
        /// reaches level 6.
        /// </summary>
        public String pistolMoneyString = "$50";
        public String machineMoneyString = "$500";
        public String shotgunMoneyString = "$400";
        public String rocketMoneyString = "$300";
        /// <summary>
        /// Price of the next level, indexed by the weapon's current level 0 to 6; index 6 is the
        /// fully upgraded level, whose 0 only appears in the label as "$0". Example: a machine gun
        /// at level 2 shows "$1000 Machine Gun".
        /// </summary>
        public int[] pistolCost = new int[] { 0, 50, 100, 200, 400, 800, 0 };
        public int[] machineCost = new int[] { 500, 700, 1000, 1500, 2500, 4000, 0 };
        public int[] shotgunCost = new int[] { 400, 600, 900, 1300, 2000, 3500, 0 };
        public int[] rocketCost = new int[] { 300, 500, 700, 1000, 1500, 3000, 0 };
        /// <summary>
        /// Description of the next upgrade, parallel to the cost arrays by level; buyUpgrade copies
        /// the entry for the current level into upgradeTypeString.
        /// </summary>
        public String[] pistolUpgradeString = new String[] { "", "Speed", "Damage", "Damage & Faster", "Turn Into Rail Gun", "Speed & Damage", "" };
        public String[] machineUpgradeString = new String[] { "Unlock Machine Gun", "More Bullets", "Damage", "More Bullets", "Damage", "Speed", "" };
        public String[] shotgunUpgradeString = new String[] { "Unlock Shotgun", "Damage", "Speed & More Bullets", "Damage", "Speed", "Everything", "" };
        public String[] rocketUpgradeString = new String[] { "Unlock Rocket", "Damage", "Speed", "Damage & Faster", "Speed & Faster", "Everything", "" };
        /// <summary>
        /// Description shown after "Upgrade:" at the top of the upgrade menu; set while a weapon
        /// row is highlighted and cleared on the "Back" row.
        /// </summary>
        public String upgradeTypeString;
        /// <summary>
        /// Countdown in milliseconds, lowered by elapsed game time each Update; navigation, player
        /// switching and purchases act only when it is at or below zero and then push it back up:
        /// addToDelay (200) after a move, 900 after a player switch, 400 after a purchase attempt.
        /// </summary>
        public int timeDelayMilliseconds = 100;
        /// <summary>
        /// Base delay after a menu move, also the base for the longer player-switch and purchase
        /// delays.
        /// </summary>
        public int addToDelay = 200;
        public Texture2D fadedBackround;
        public Texture2D logo;

        /// <summary>
        /// Restarts the slide-in from x 1280; called on every menu-type change and every player
        /// switch.
        /// </summary>
        public void resetAnimation()
        {
            AllX = 1280;
            isMovingLeft = true;
        }

        /// <summary>
        /// Runs one frame of menu logic; the order matters: input flags are rebuilt first, the
        /// countdown and the slide advance, the labels are refreshed for the menu type, and only
        /// then does the highlighted row act on the fresh flags.
        /// </summary>
        public void Update(GameTime gameTime, Engine game)
        {
            keys = Keyboard.GetState();
            // Counts down by the frame's elapsed milliseconds; the value can go far below zero
            // while the menu sits idle, and any action sets it back to a positive delay.
            timeDelayMilliseconds -= gameTime.ElapsedGameTime.Milliseconds;

            handleSelectionStrobe();

            if (!game.isPaused)
            {
                // Outside a pause the title menu's "Upgrade" row is grayed, matching the error
                // sound its selection plays.
                upgradeColor = Color.Gray;
            }
            else
            {
                upgradeColor = Color.White;
            }
            // Every flag is cleared before polling so a released button does not keep acting in
            // later frames.
            upRequested = false;
            downRequested = false;
            selectRequested = false;
            rightRequested = false;
            leftRequested = false;
            upgrSelect = false;
            upgrDown = false;
            upgrUp = false;
            
            // Purchase input comes only from the player being shown, so other players cannot buy
            // with someone else's money.
            if (game.isPaused)
            {
                // A stick tilt past 0.05 in either direction counts as a press, so the stick and
                // the D-pad act the same.
                if (GamePad.GetState(currentPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(currentPlayer).ThumbSticks.Left.Y < -.05f)
                {
                    upgrDown = true;
                }
                if (GamePad.GetState(currentPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(currentPlayer).ThumbSticks.Left.Y > .05f)
                {
                    upgrUp = true;
                }
                if (GamePad.GetState(currentPlayer).Buttons.A == ButtonState.Pressed || GamePad.GetState(currentPlayer).Buttons.Start == ButtonState.Pressed)
                {
                    upgrSelect = true;
                }
            }
            // Navigation flags are ORed over every player in game.player, so any connected pad can
            // move the menu.
            foreach (Player p in game.player)
            {
                if (GamePad.GetState(p.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(p.controllingPlayer).ThumbSticks.Left.Y < -.05f)
                {
                    downRequested = true;
                }
                if (GamePad.GetState(p.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(p.controllingPlayer).ThumbSticks.Left.Y > .05f)
                {
                    upRequested = true;
                }
                // Compares p.pad with p.oldPad so select fires once per press; it relies on those
                // two snapshots being refreshed outside this class.
                if ((p.pad.Buttons.A == ButtonState.Pressed && p.oldPad.Buttons.A != ButtonState.Pressed)
                    || (p.pad.Buttons.Start == ButtonState.Pressed && p.oldPad.Buttons.Start != ButtonState.Pressed))
                {
                    selectRequested = true;
                }
                if (GamePad.GetState(p.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(p.controllingPlayer).ThumbSticks.Left.X > .05f)
                {
                    rightRequested = true;
                }
                if (GamePad.GetState(p.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(p.controllingPlayer).ThumbSticks.Left.X < -.05f)
                {
                    leftRequested = true;
                }
            }
            
            // Player switching uses the countdown too; both the right and the left checks sit
            // under this one test, so if both are requested in a frame, left works from the player
            // that right just chose.
            if (timeDelayMilliseconds <= 0)
            {
                if (rightRequested && menuType == TypeOfMenu.Upgrade)
                {                   
                    // A switch waits 900 ms, longer than a row move; the delay is set even when no
                    // other player is playing and currentPlayer stays the same.
                    timeDelayMilliseconds = addToDelay + 700;
                    // Steps to the next playing player upward with wrap-around, skipping players
                    // whose isPlaying is false. Example: from One with only Three and Four
                    // playing, Two is skipped and Three is chosen. Indexes 0 to 3 are read, so
                    // game.player needs at least four entries.
                    switch (currentPlayer)
                    {
                        case PlayerIndex.One:
                            if (game.player[1].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Two;
                                player = game.player[1];
                            }
                            else if (game.player[2].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Three;
                                player = game.player[2];
                            }
                            else if (game.player[3].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Four;
                                player = game.player[3];
                            }
                            break;
                        case PlayerIndex.Two:
                            if (game.player[2].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Three;
                                player = game.player[2];
                            }
                            else if (game.player[3].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Four;
                                player = game.player[3];
                            }
                            else if (game.player[0].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.One;
                                player = game.player[0];
                            }
                            break;
                        case PlayerIndex.Three:
                            if (game.player[3].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Four;
                                player = game.player[3];
                            }
                            else if (game.player[0].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.One;
                                player = game.player[0];
                            }
                            else if (game.player[1].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Two;
                                player = game.player[1];
                            }
                            break;
                        case PlayerIndex.Four:
                            if (game.player[0].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.One;
                                player = game.player[0];
                            }
                            else if (game.player[1].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Two;
                                player = game.player[1];
                            }
                            else if (game.player[2].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Three;
                                player = game.player[2];
                            }
                            break;
                    }
                }
                if (leftRequested && menuType == TypeOfMenu.Upgrade)
                {                    
                    timeDelayMilliseconds = addToDelay + 700;
                    // Steps downward with wrap-around, the mirror of the right case. Example: from
                    // One the order tried is Four, Three, Two, so with only Two and Three playing,
                    // Three is chosen.
                    switch (currentPlayer)
                    {
                        case PlayerIndex.One:
                            if (game.player[3].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Four;
                                player = game.player[3];
                            }
                            else if (game.player[2].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Three;
                                player = game.player[2];
                            }
                            else if (game.player[1].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Two;
                                player = game.player[1];
                            }
                            break;
                        case PlayerIndex.Two:
                            if (game.player[0].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.One;
                                player = game.player[0];
                            }
                            else if (game.player[3].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Four;
                                player = game.player[3];
                            }
                            else if (game.player[2].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Three;
                                player = game.player[2];
                            }
                            break;
                        case PlayerIndex.Three:
                            if (game.player[1].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Two;
                                player = game.player[1];
                            }
                            else if (game.player[0].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.One;
                                player = game.player[0];
                            }
                            else if (game.player[3].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Four;
                                player = game.player[3];
                            }
                            break;
                        case PlayerIndex.Four:
                            if (game.player[2].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Three;
                                player = game.player[2];
                            }
                            else if (game.player[1].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.Two;
                                player = game.player[1];
                            }
                            else if (game.player[0].isPlaying)
                            {
                                resetAnimation();
                                currentPlayer = PlayerIndex.One;
                                player = game.player[0];
                            }
                            break;
                    }
                }
            }
            // The stop test runs before the 30-pixel step, so the slide overshoots its threshold
            // by one step. Example: on the title menu x goes 1280, 1250, ... 500, then the test
            // fires and it ends at 470; on the upgrade menu it passes 320, 290, then stops at 260.
            if (isMovingLeft)
            {
                switch (menuType)
                {
                    case TypeOfMenu.Title:
                        if (AllX <= 500)
                        {
                            isMovingLeft = false;
                        }
                        break;
                    case TypeOfMenu.Upgrade:
                        if (AllX <= 300)
                        {
                            isMovingLeft = false;
                        }
                        break;
                }
                AllX -= 30; 
            }
            // Labels and colors are rebuilt every frame, so purchases and player switches show up
            // at once without any other refresh.
            switch(menuType)
            {
                case TypeOfMenu.Title:
                    firstString = "Play";
                    secondString = "Upgrade";
                    thirdString = "How To Play";
                    fourthString = "Credits";
                    fifthString = "Exit";
                    titleString = "Notebook Shooter";
                    pistolColor = Color.White;
                    machineColor = upgradeColor;
                    shotgunColor = Color.White;
                    rocketColor = Color.White;
                    break;
                case TypeOfMenu.Upgrade:
                    // Prices come from the cost arrays at the player's current level, so a weapon
                    // at level 6 shows "$0".
                    firstString = "$" + pistolCost[player.pistolLevel] + " Pistol";
                    secondString = "$" + machineCost[player.machineLevel] + " Machine Gun";
                    thirdString = "$" + shotgunCost[player.shotgunLevel] + " Shotgun";
                    fourthString = "$" + rocketCost[player.rocketLevel]  + " Rocket";
                    fifthString = "Back";
                    // Concatenating the PlayerIndex enum gives its name, e.g. "Player Two's
                    // Upgrades".
                    titleString = "Player " + currentPlayer + "'s Upgrades";
                    // A gray row marks a weapon whose matching upgrade flag on the player is
                    // false.
                    if (!player.pistolUpgrade)
                    {
                        pistolColor = Color.Gray;
                    }
                    else
                    {
                        pistolColor = Color.White;
                    }
                    if (!player.machineUpgrade)
                    {
                        machineColor = Color.Gray;
                    }
                    else
                    {
                        machineColor = Color.White;
                    }
                    if (!player.shotgunUpgrade)
                    {
                        shotgunColor = Color.Gray;
                    }
                    else
                    {
                        shotgunColor = Color.White;
                    }
                    if (!player.rocketUpgrade)
                    {
                        rocketColor = Color.Gray;
                    }
                    else
                    {
                        rocketColor = Color.White;
                    }
                    break;
            }
           
            
            // Each case handles one highlighted row: after the countdown it applies Up/Down with
            // wrap-around, then the select action for that row and menu type, and it always sets
            // the five sizes and y positions for that highlight. If Up and Down are both held,
            // Down is checked last and wins; select still acts for this case's row even if a move
            // was just made in the same frame.
            switch (menuState)
            {
                 
                case MenuStates.First:
                    if (timeDelayMilliseconds <= 0)
                    {
                        if (keys.IsKeyDown(Keys.Up) || upRequested)
                        {
                            timeDelayMilliseconds = addToDelay;
                            // Up from the top row wraps to the bottom row.
                            menuState = MenuStates.Fifth;
                        }
                        if (keys.IsKeyDown(Keys.Down) || downRequested)
                        {
                            timeDelayMilliseconds = addToDelay;
                            menuState = MenuStates.Second;
                        }

                        switch (menuType)
                        {
                            case TypeOfMenu.Title:
                                if (selectRequested)
                                {
                                    // Starting play unpauses; the first start goes to the tutorial
                                    // once and clears firstTime, later starts reset the game
                                    // through startNewGame.
                                    game.isPaused = false;
                                    if (game.firstTime)
                                    {
                                        game.currentState = Engine.GameStates.Tutorial;
                                        game.firstTime = false;
                                    }
                                    else
                                    {
                                        game.startNewGame();
                                    }
                                }
                                break;
                            case TypeOfMenu.Upgrade:
                                // Upgrade buying uses upgrSelect from currentPlayer's pad, not
                                // selectRequested, so purchases repeat while A is held, every 400
                                // ms.
                                buyUpgrade(ref game, ref player.pistolLevel, ref player.money, ref pistolMoneyString, upgrSelect, pistolCost, pistolUpgradeString);
                                break;
                        }
                    }
                    // Layout for the top row highlighted: the pulsing highlight at y 300 and the
                    // rows below shrinking and packed closer, 370, 420, 460, 490.
                    FirstSize = selectionSize;
                    SecondSize = big;
                    ThirdSize = medium;
                    FourthSize = small;
                    FifthSize = smallest;
                    FirstY = 300;
                    SecondY = 370;
                    ThirdY = 420;
                    FourthY = 460;
                    FifthY = 490;
                    break;
                case MenuStates.Second:
                    if (timeDelayMilliseconds <= 0)
                    {
                        if (keys.IsKeyDown(Keys.Up) || upRequested)
                        {
                            timeDelayMilliseconds = addToDelay;
                            menuState = MenuStates.First;
                        }
                        if (keys.IsKeyDown(Keys.Down) || downRequested)
                        {
                            timeDelayMilliseconds = addToDelay;
                            menuState = MenuStates.Third;
                        }

                        switch (menuType)
                        {
                            case TypeOfMenu.Title:
                                if (selectRequested)
                                {
                                    // The shop is only reachable from a paused game; opening it
                                    // resets the slide, adds a short delay so the same press does
                                    // not act again in the shop, and highlights the pistol row.
                                    if (game.isPaused)
                                    {
                                        menuType = TypeOfMenu.Upgrade;
                                        resetAnimation();
                                        timeDelayMilliseconds = addToDelay;
                                        menuState = MenuStates.First;
                                    }
                                    else
                                    {
                                        game.menuError.Play();
                                        timeDelayMilliseconds = addToDelay;
                                    }
                                }
                                break;
                            case TypeOfMenu.Upgrade:
                               buyUpgrade(ref game, ref player.machineLevel, ref player.money, ref machineMoneyString, upgrSelect, machineCost, machineUpgradeString);
                                break;
                        }
                    }
                    FirstSize = big;
                    SecondSize = selectionSize;
                    ThirdSize = big;
                    FourthSize = medium;
                    FifthSize = small;
                    FirstY = 300;
                    SecondY = 340;
                    ThirdY = 410;
                    FourthY = 460;
                    FifthY = 500;
                    break;
                case MenuStates.Third:
                    if (timeDelayMilliseconds <= 0)
                    {
                        if (keys.IsKeyDown(Keys.Up) || upRequested)
                        {
                            timeDelayMilliseconds = addToDelay;
                            menuState = MenuStates.Second;
                        }
                        if (keys.IsKeyDown(Keys.Down) || downRequested)
                        {
                            timeDelayMilliseconds = addToDelay;
                            menuState = MenuStates.Fourth;
                        }
                        switch (menuType)
                        {
                            case TypeOfMenu.Title:
                                if (selectRequested)
                                {
                                    // howToPlayHit marks that the tutorial was opened from the
                                    // menu rather than by a first start, which also goes to
                                    // Tutorial.
                                    game.howToPlayHit = true;
                                    game.currentState = Engine.GameStates.Tutorial;
                                }
                                break;
                            case TypeOfMenu.Upgrade:
                                buyUpgrade(ref game, ref player.shotgunLevel, ref player.money, ref shotgunMoneyString, upgrSelect, shotgunCost, shotgunUpgradeString);
                                break;
                        }
                    }
                    FirstSize = medium;
                    SecondSize = big;
                    ThirdSize = selectionSize;
                    FourthSize = big;
                    FifthSize = medium;
                    FirstY = 300;
                    SecondY = 330;
                    ThirdY = 380;
                    FourthY = 450;
                    FifthY = 500;
                    break;
                case MenuStates.Fourth:
                    if (timeDelayMilliseconds <= 0)
                    {
                        if (keys.IsKeyDown(Keys.Up) || upRequested)
                        {
                            timeDelayMilliseconds = addToDelay;
                            menuState = MenuStates.Third;
                        }
                        if (keys.IsKeyDown(Keys.Down) || downRequested)
                        {
                            timeDelayMilliseconds = addToDelay;
                            menuState = MenuStates.Fifth;
                        }
                        switch (menuType)
                        {
                            case TypeOfMenu.Title:
                                if (selectRequested)
                                {
                                    game.currentState = Engine.GameStates.Credits;
                                }
                                break;
                            case TypeOfMenu.Upgrade:
                                buyUpgrade(ref game, ref player.rocketLevel, ref player.money, ref rocketMoneyString, upgrSelect, rocketCost, rocketUpgradeString);
                                break;
                        }
                    }
                    FirstSize = small;
                    SecondSize = medium;
                    ThirdSize = big;
                    FourthSize = selectionSize;
                    FifthSize = big;
                    FirstY = 310;
                    SecondY = 340;
                    ThirdY = 375;
                    FourthY = 415;
                    FifthY = 485;
                    break;
                case MenuStates.Fifth:
                    if (timeDelayMilliseconds <= 0)
                    {
                        if (keys.IsKeyDown(Keys.Up) || upRequested)
                        {
                            timeDelayMilliseconds = addToDelay;
                            menuState = MenuStates.Fourth;
                        }
                        if (keys.IsKeyDown(Keys.Down) || downRequested)
                        {
                            timeDelayMilliseconds = addToDelay;
                            // Down from the bottom row wraps to the top row.
                            menuState = MenuStates.First;
                        }
                        switch (menuType)
                        {
                            case TypeOfMenu.Title:
                                if (selectRequested)
                                {
                                    // On the title menu the bottom row exits the game at once.
                                    game.Exit();
                                }
                                break;
                            case TypeOfMenu.Upgrade:
                                // The "Back" row has no upgrade, so the description line is
                                // cleared while it is highlighted.
                                upgradeTypeString = "";
                                if (selectRequested)
                                {
                                    // Leaving the shop uses the edge-triggered selectRequested
                                    // from any pad; it resets the slide and highlights "Play"
                                    // again.
                                    menuType = TypeOfMenu.Title;
                                    resetAnimation();
                                    timeDelayMilliseconds = addToDelay;
                                    menuState = MenuStates.First;
                                }
                                break;
                        }
                    }
                    FirstSize = smallest;
                    SecondSize = small;
                    ThirdSize = medium;
                    FourthSize = big;
                    FifthSize = selectionSize;
                    FirstY = 315;
                    SecondY = 340;
                    ThirdY = 365;
                    FourthY = 400;
                    FifthY = 445;
                    break;
            }

            oldKeys = keys;
        }
        /// <summary>
        /// Pulses the highlight size by 0.003 per Update between 0.7 and 0.9; a bound is checked
        /// after each step, so the size can pass it by less than one step before turning, and each
        /// half-cycle takes about 67 updates.
        /// </summary>
        public void handleSelectionStrobe()
        {
            if (gettingBigger)
            {
                selectionSize += .003f;
                if (selectionSize >= .9f)
                {
                    gettingBigger = false;
                }
            }
            else
            {
                selectionSize -= .003f;
                if (selectionSize <= .7f)
                {
                    gettingBigger = true;
                }
            }
        
        }

        /// <summary>
        /// Shows and sells the next level of one weapon: level picks the description and price from
        /// the parallel arrays, and on upgrSelect a purchase is made if money covers the price.
        /// level, money and upString are passed by ref, so the changes land directly in the
        /// player's and this object's fields. Every purchase attempt, successful or not, sets a 400
        /// ms delay. Level values outside 0 to 6 change nothing.
        /// </summary>
        private void buyUpgrade(ref Engine game, ref int level, ref int money,
            ref String upString, bool upgrSelect, int[] weaponCost, String[] upgradeStrings)
        {
            switch (level)
            {
                case 0:
                    upgradeTypeString = upgradeStrings[0];
                    if (upgrSelect)
                    {
                        // Money equal to the price is enough. Example: rocket at level 0 with 350
                        // money: 350 >= 300, so the level becomes 1 and 50 money is left; the
                        // machine gun at level 0 with the same 350 fails (350 < 500) and plays the
                        // error sound.
                        if (money >= weaponCost[0])
                        {
                            // The level is raised before the charge, but both use the same index,
                            // so the price charged is the one shown for the level just bought.
                            level++;
                            money -= weaponCost[0];
                        }
                        else
                        {
                            game.menuError.Play();
                        }
                        timeDelayMilliseconds = addToDelay + 200;
                    }
                    break;
                case 1:
                    upgradeTypeString = upgradeStrings[1];
                    if (upgrSelect)
                    {
                        if (money >= weaponCost[1])
                        {
                            level++;
                            money -= weaponCost[1];
                        }
                        else
                        {
                            game.menuError.Play();
                        }
                        timeDelayMilliseconds = addToDelay + 200;
                    }
                    break;
                case 2:
                    upgradeTypeString = upgradeStrings[2];
                    if (upgrSelect)
                    {
                        if (money >= weaponCost[2])
                        {
                            level++;
                            money -= weaponCost[2];
                        }
                        else
                        {
                            game.menuError.Play();
                        }
                        timeDelayMilliseconds = addToDelay + 200;
                    }
                    break;
                case 3:
                    upgradeTypeString = upgradeStrings[3];
                    if (upgrSelect)
                    {
                        if (money >= weaponCost[3])
                        {
                            level++;
                            money -= weaponCost[3];
                        }
                        else
                        {
                            game.menuError.Play();
                        }
                        timeDelayMilliseconds = addToDelay + 200;
                    }
                    break;
                case 4:
                    upgradeTypeString = upgradeStrings[4];
                    if (upgrSelect)
                    {
                        if (money >= weaponCost[4])
                        {
                            level++;
                            money -= weaponCost[4];
                        }
                        else
                        {
                            game.menuError.Play();
                        }
                        timeDelayMilliseconds = addToDelay + 200;
                    }
                    break;
                case 5:
                    upgradeTypeString = upgradeStrings[5];
                    if (upgrSelect)
                    {
                        if (money >= weaponCost[5])
                        {
                            level++;
                            money -= weaponCost[5];
                        }
                        else
                        {
                            game.menuError.Play();
                        }
                        timeDelayMilliseconds = addToDelay + 200;
                    }
                    break;
                // Level 6 is the top level: nothing more can be bought, the description reads
                // "Fully Upgraded", the weapon's money string becomes "----", and a press only
                // plays the error sound.
                case 6:
                    upgradeTypeString = "Fully Upgraded";
                    upString = "----";
                    if (upgrSelect)
                    {
                        game.menuError.Play();
                        timeDelayMilliseconds = addToDelay + 200;
                    }
                    break;
            }
        }
        /// <summary>
        /// Draws one frame of the menu from the fields set by Update; every element shares x AllX,
        /// so the logo or titles and all five rows slide in together.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, SpriteFont font)
        {
            // The faded background is tinted black and drawn at layer depth .001, while the text
            // uses depth 0, so with depth sorting on in the sprite batch the text draws in front.
            spriteBatch.Draw(fadedBackround, new Rectangle(0, 0, fadedBackround.Width, fadedBackround.Height), null, Color.Black, 0, Vector2.Zero, SpriteEffects.None, .001f);
            // The upgrade menu replaces the logo with two text lines: the CornflowerBlue upgrade
            // description at y 100 and the player title at y 200.
            if (menuType == TypeOfMenu.Upgrade)
            {
                spriteBatch.DrawString(font, "Upgrade:" + upgradeTypeString, new Vector2(AllX, 100), Color.CornflowerBlue, 0/*rotation*/, new Vector2(0, 0), .6f, SpriteEffects.None, 0);
                spriteBatch.DrawString(font, titleString, new Vector2(AllX, 200), Color.White, 0/*rotation*/, new Vector2(0, 0), .8f, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.Draw(logo, new Vector2(AllX, 200), Color.White);
            }
            // Rows one to four use the per-row colors set in Update; the fifth row ("Exit" or
            // "Back") is always white.
            spriteBatch.DrawString(font, firstString, new Vector2(AllX, FirstY), pistolColor, 0/*rotation*/, new Vector2(0, 0), FirstSize, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, secondString, new Vector2(AllX, SecondY), machineColor, 0/*rotation*/, new Vector2(0, 0), SecondSize, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, thirdString, new Vector2(AllX, ThirdY), shotgunColor, 0/*rotation*/, new Vector2(0, 0), ThirdSize, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, fourthString, new Vector2(AllX, FourthY), rocketColor, 0/*rotation*/, new Vector2(0, 0), FourthSize, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, fifthString, new Vector2(AllX, FifthY), Color.White, 0/*rotation*/, new Vector2(0, 0), FifthSize, SpriteEffects.None, 0);            
        }


    }
}
