/*
 * Draws a four-slot player HUD across the top of the title-safe area: each slot shows a name,
 * lives and cash, plus a d-pad graphic with a weapon logo on each arm, an arrow over any upgraded
 * weapon and an optional upgrade or extra-life badge. The constructor stores the safe area, and
 * LoadContent loads the textures and font and turns that area into fixed screen positions, so it
 * must run before Draw. Update copies lives, cash and the playing flag from the engine's players
 * into per-slot arrays each frame. Draw reads those cached arrays but reads the upgrade and badge
 * flags straight from the players.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Notebook_Shooter
{
    /// <summary>
    /// Every array is indexed by player slot 0 to 3, and Update and Draw loop or branch over
    /// exactly four slots, so the engine's player collection must hold at least four entries.
    /// </summary>
    public class Hud
    {
        #region properties

        /// <summary>
        /// Drawn with a zero origin, so dpadVec holds its top-left corner; its Width and Height
        /// also set where the four arrow and logo centres go.
        /// </summary>
        public Texture2D dPadTexture;
        public Texture2D arrowTexture;
        public Texture2D mLogo;
        public Texture2D pLogo;
        public Texture2D sLogo;
        public Texture2D rLogo;
        public Texture2D upgradeBoom;
        public Texture2D oneUpTexture;
        /// <summary>
        /// Used both to draw text and, in LoadContent, to measure sample strings that place the
        /// d-pad, so it has to be loaded before any position is computed.
        /// </summary>
        public SpriteFont font;

        /// <summary>
        /// Copied from the viewport's TitleSafeArea when the Hud is built; later viewport changes
        /// are not picked up because positions are computed once from this copy.
        /// </summary>
        public Rectangle safeArea;

        /// <summary>
        /// Top-left text anchor of each slot; the name, lives and cash lines are drawn at Y, Y + 30
        /// and Y + 60 from here.
        /// </summary>
        public Vector2[] vec = new Vector2[4];
        /// <summary>
        /// Top-left corner of each slot's d-pad graphic, offset right and down from that slot's
        /// text anchor.
        /// </summary>
        public Vector2[] dpadVec = new Vector2[4];
        /// <summary>
        /// These four arrow arrays hold centre points, not corners: the arrows and logos drawn at
        /// them use an origin of half their texture size, so each image is centred on the stored
        /// point.
        /// </summary>
        public Vector2[] upArrowVec = new Vector2[4];
        public Vector2[] leftArrowVec = new Vector2[4];
        public Vector2[] rightArrowVec = new Vector2[4];
        public Vector2[] downArrowVec = new Vector2[4];

        /// <summary>
        /// Text shown in a slot whose player is not playing; Update swaps it between "Dead!" and
        /// "Press Start" every frame.
        /// </summary>
        public String[] pressStartStrings = new string[4];

        /// <summary>
        /// Copies refreshed by Update; Draw prints these rather than reading the players, so values
        /// shown lag the engine until Update next runs.
        /// </summary>
        public int[] lives = new int[4];
        public int[] money = new int[4];

        /// <summary>
        /// Chooses, per slot, between the full panel and the single-line press-start text in Draw.
        /// Before the first Update it is all false, so every slot shows its press-start text.
        /// </summary>
        public bool[] isPlaying = new bool[4];

        /// <summary>
        /// Fixed labels set in LoadContent; nothing here replaces them with real names.
        /// </summary>
        public string[] gamerTag = new string[4];

        #endregion

        #region constructor

        /// <summary>
        /// Only captures the title-safe rectangle; nothing drawable exists until LoadContent has
        /// run.
        /// </summary>
        public Hud(Viewport viewport)
        {
            safeArea = viewport.TitleSafeArea;
        }

        #endregion

        #region content

        /// <summary>
        /// Loads the font and all textures, then derives every slot position. The order inside
        /// matters: the font must be loaded before MeasureString, and dPadTexture before the arrow
        /// positions that read its size.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
            font = content.Load<SpriteFont>("Fonts/SpriteFont2");
            dPadTexture = content.Load<Texture2D>("Hud/dpad");
            arrowTexture = content.Load<Texture2D>("Hud/arrow");

            upgradeBoom = content.Load<Texture2D>("Hud/upgrade2");
            oneUpTexture = content.Load<Texture2D>("Hud/oneUp");

            pLogo = content.Load<Texture2D>("Guns/pLogo");
            sLogo = content.Load<Texture2D>("Guns/sLogo");
            mLogo = content.Load<Texture2D>("Guns/mLogo");
            rLogo = content.Load<Texture2D>("Guns/rLogo");

            #region vector setting

           

            // Splits the safe area into four equal columns and indents each by 50 pixels. Example:
            // X = 64 and Width = 1152 give slot X values 114, 402, 690 and 978, all at the safe
            // area's top edge.
            vec[0] = new Vector2(safeArea.X + 50, safeArea.Y);
            // Width / 4 is integer division, so an odd width truncates; with Width = 1150 the
            // second column starts 287 pixels in, not 287.5.
            vec[1] = new Vector2(safeArea.X + safeArea.Width / 4 + 50, safeArea.Y);
            vec[2] = new Vector2(safeArea.X + safeArea.Width / 2 + 50, safeArea.Y);
            vec[3] = new Vector2(safeArea.X + 3 * safeArea.Width / 4 + 50, safeArea.Y);

            // Places the d-pad to the right of the space a "Cash: 30000" line takes and one
            // "Player 1" line-height below the slot's top, so the graphic clears the widest
            // expected cash text and starts beside the lives line.
            dpadVec[0] = new Vector2(vec[0].X + font.MeasureString("Cash: 30000").X, vec[0].Y + font.MeasureString("Player 1").Y);
            dpadVec[1] = new Vector2(vec[1].X + font.MeasureString("Cash: 30000").X, vec[1].Y + font.MeasureString("Player 1").Y);
            dpadVec[2] = new Vector2(vec[2].X + font.MeasureString("Cash: 30000").X, vec[2].Y + font.MeasureString("Player 1").Y);
            dpadVec[3] = new Vector2(vec[3].X + font.MeasureString("Cash: 30000").X, vec[3].Y + font.MeasureString("Player 1").Y);

            #region setting dpad vectors

            // Centres of the four d-pad arms, relative to the d-pad's top-left: up and down sit on
            // the horizontal centre at +16 and +68, left and right on the vertical centre at +15
            // and +70. Example: an 84 by 84 d-pad at (300, 40) gives up (342, 56), left (315, 82),
            // down (342, 108) and right (370, 82). The fixed 16, 68, 15 and 70 do not scale with
            // the texture, so a resized d-pad image needs them changed.
            upArrowVec[0] = new Vector2(dpadVec[0].X + dPadTexture.Width / 2, dpadVec[0].Y +16);
            leftArrowVec[0] = new Vector2(dpadVec[0].X +15, dpadVec[0].Y + dPadTexture.Height / 2);
            downArrowVec[0] = new Vector2(dpadVec[0].X + dPadTexture.Width / 2, dpadVec[0].Y + 68);
            rightArrowVec[0] = new Vector2(dpadVec[0].X + 70, dpadVec[0].Y + dPadTexture.Height / 2);

            upArrowVec[1] = new Vector2(dpadVec[1].X + dPadTexture.Width / 2, dpadVec[1].Y + 16);
            leftArrowVec[1] = new Vector2(dpadVec[1].X + 15, dpadVec[1].Y + dPadTexture.Height / 2);
            downArrowVec[1] = new Vector2(dpadVec[1].X + dPadTexture.Width / 2, dpadVec[1].Y + 68);
            rightArrowVec[1] = new Vector2(dpadVec[1].X + 70, dpadVec[1].Y + dPadTexture.Height / 2);

            upArrowVec[2] = new Vector2(dpadVec[2].X + dPadTexture.Width / 2, dpadVec[2].Y + 16);
            leftArrowVec[2] = new Vector2(dpadVec[2].X + 15, dpadVec[2].Y + dPadTexture.Height / 2);
            downArrowVec[2] = new Vector2(dpadVec[2].X + dPadTexture.Width / 2, dpadVec[2].Y + 68);
            rightArrowVec[2] = new Vector2(dpadVec[2].X + 70, dpadVec[2].Y + dPadTexture.Height / 2);

            upArrowVec[3] = new Vector2(dpadVec[3].X + dPadTexture.Width / 2, dpadVec[3].Y + 16);
            leftArrowVec[3] = new Vector2(dpadVec[3].X + 15, dpadVec[3].Y + dPadTexture.Height / 2);
            downArrowVec[3] = new Vector2(dpadVec[3].X + dPadTexture.Width / 2, dpadVec[3].Y + 68);
            rightArrowVec[3] = new Vector2(dpadVec[3].X + 70, dpadVec[3].Y + dPadTexture.Height / 2);

            #endregion
            #endregion

            #region setting player strings

            // Initial text for idle slots; Update later overwrites these every frame based on
            // lives.
            pressStartStrings[0] = "Press Start";
            pressStartStrings[1] = "Press Start";
            pressStartStrings[2] = "Press Start";
            pressStartStrings[3] = "Press Start";

            #endregion

            #region setting player names

            // Default slot labels drawn above each player's lives and cash.
            gamerTag[0] = "Player 1";
            gamerTag[1] = "Player 2";
            gamerTag[2] = "Player 3";
            gamerTag[3] = "Player 4";

            #endregion
        }

        #endregion

        #region update and draw

        /// <summary>
        /// Must be called before Draw each frame for the panels to reflect current values. It reads
        /// game.player[0] through game.player[3] without bounds or null checks.
        /// </summary>
        public void Update(Engine game)
        {
            // The loop runs over a fixed four slots, matching the length-4 arrays.
            for (int i = 0; i < 4; i++)
            {
                lives[i] = game.player[i].lives;
                money[i] = game.player[i].money;
                isPlaying[i] = game.player[i].isPlaying;

                // Zero or negative lives switch the idle text to "Dead!"; any positive count
                // switches it back, so a slot that regains lives returns to "Press Start". The
                // text only appears when the player is not playing, since Draw shows the full
                // panel otherwise.
                if (game.player[i].lives <= 0)
                {
                    pressStartStrings[i] = "Dead!";
                }
                else
                {
                    pressStartStrings[i] = "Press Start";
                }
            }
        }

        /// <summary>
        /// Draws the four slots in turn with the same layout; only the slot index and the text
        /// colour differ (red, blue, yellow and green). Assumes spriteBatch.Begin has been called
        /// by the caller. The layerDepth values, 0.01 for the d-pad, 0.001 for logos, 0.0001 for
        /// arrows and 0 for badges, only decide stacking when the batch uses a depth-sorting
        /// SpriteSortMode; otherwise later draw calls cover earlier ones.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Engine game)
        {
            #region player 1

            // A playing slot gets the full panel; otherwise only the press-start or dead text is
            // drawn at the slot anchor.
            if (isPlaying[0])
            {
                // Name, lives and cash stack at 30-pixel steps below the slot anchor; the steps
                // are fixed and do not follow the font's line height.
                spriteBatch.DrawString(font, gamerTag[0], new Vector2(vec[0].X, vec[0].Y), Color.Black);
                spriteBatch.DrawString(font, "Lives: " + lives[0].ToString(), new Vector2(vec[0].X, vec[0].Y + 30), Color.Red);
                spriteBatch.DrawString(font, "Cash: " + money[0].ToString(), new Vector2(vec[0].X, vec[0].Y + 60), Color.Red);

                // Drawn at the texture's native size, with a zero origin so dpadVec is the
                // top-left corner.
                spriteBatch.Draw(dPadTexture, new Rectangle((int)dpadVec[0].X, (int)dpadVec[0].Y, dPadTexture.Width, dPadTexture.Height), null, Color.White,
                    0, Vector2.Zero, SpriteEffects.None, .01f);

                #region draw powerup arrows
                // Each upgrade flag lights the arrow on its own arm: pistol on up, shotgun on
                // left, rocket on down and machine gun on right, matching the logos drawn below.
                // The flags are read live from the player, not from the cached arrays.
                if (game.player[0].pistolUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)upArrowVec[0].X, (int)upArrowVec[0].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                if (game.player[0].shotgunUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)leftArrowVec[0].X, (int)leftArrowVec[0].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                if (game.player[0].rocketUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)downArrowVec[0].X, (int)downArrowVec[0].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                if (game.player[0].machineUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)rightArrowVec[0].X, (int)rightArrowVec[0].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                #endregion

                #region gun sprites

                #region powerup indicators
                // The upgrade badge takes precedence: if showUpgrade and show1Up are both set,
                // only the upgrade badge and its text are drawn.
                if (game.player[0].showUpgrade)
                {
                    // The badge is placed 35 pixels right of and 15 pixels above the d-pad's
                    // corner and rotated by a quarter of pi (45 degrees) around its own top-left,
                    // since the origin is zero, so it tilts down and to the right from that point.
                    spriteBatch.Draw(upgradeBoom, new Rectangle((int)(dpadVec[0].X + 35), (int)(dpadVec[0].Y - 15), upgradeBoom.Width, upgradeBoom.Height), null, Color.White,MathHelper.PiOver4, Vector2.Zero, SpriteEffects.None, 0);
                    // The upgrade text goes 70 pixels below the d-pad top, in the slot colour, and
                    // shows whatever upgradedString the player currently holds.
                    spriteBatch.DrawString(font, "Upgrade: " + game.player[0].upgradedString, new Vector2(dpadVec[0].X, dpadVec[0].Y + 70), Color.Red);
                }
                else if (game.player[0].show1Up)
                {
                    spriteBatch.Draw(oneUpTexture, new Rectangle((int)(dpadVec[0].X + 35), (int)(dpadVec[0].Y - 15), oneUpTexture.Width, oneUpTexture.Height), null, Color.White,MathHelper.PiOver4, Vector2.Zero, SpriteEffects.None, 0);
                }
                #endregion

                #region draw gun logos on dpad
                // Each logo is centred on its arm by using half the logo size as origin, so logos
                // of different sizes still line up on the same arm centres.
                spriteBatch.Draw(pLogo, new Rectangle((int)upArrowVec[0].X, (int)upArrowVec[0].Y, pLogo.Width, pLogo.Height), null, Color.White,
                    0, new Vector2(pLogo.Width / 2, pLogo.Height / 2), SpriteEffects.None, .001f);
                spriteBatch.Draw(sLogo, new Rectangle((int)leftArrowVec[0].X, (int)leftArrowVec[0].Y, sLogo.Width, sLogo.Height), null, Color.White,
                    0, new Vector2(sLogo.Width / 2, sLogo.Height / 2), SpriteEffects.None, .001f);

                spriteBatch.Draw(rLogo, new Rectangle((int)downArrowVec[0].X, (int)downArrowVec[0].Y, rLogo.Width, rLogo.Height), null, Color.White,
                    0, new Vector2(rLogo.Width / 2, rLogo.Height / 2), SpriteEffects.None, .001f);
                // The machine-gun logo alone is shifted 4 pixels left of the right-arm centre; the
                // other three sit exactly on theirs.
                spriteBatch.Draw(mLogo, new Rectangle((int)rightArrowVec[0].X-4, (int)rightArrowVec[0].Y, mLogo.Width, mLogo.Height), null, Color.White,
                    0, new Vector2(mLogo.Width / 2, mLogo.Height / 2), SpriteEffects.None, .001f);

                
                #endregion

                #endregion

            }
            else
            {
                // Idle slot: only the single status line is drawn, in black, at the slot anchor
                // where the name would otherwise be.
                spriteBatch.DrawString(font, pressStartStrings[0], new Vector2(vec[0].X, vec[0].Y), Color.Black);
            }

            #endregion

            #region player 2
            // Second slot, same layout as the first with blue text.
            if (isPlaying[1])
            {
                spriteBatch.DrawString(font, gamerTag[1], new Vector2(vec[1].X, vec[1].Y), Color.Black);
                spriteBatch.DrawString(font, "Lives: " + lives[1].ToString(), new Vector2(vec[1].X, vec[1].Y + 30), Color.Blue);
                spriteBatch.DrawString(font, "Cash: " + money[1].ToString(), new Vector2(vec[1].X, vec[1].Y + 60), Color.Blue);

                spriteBatch.Draw(dPadTexture, new Rectangle((int)dpadVec[1].X, (int)dpadVec[1].Y, dPadTexture.Width, dPadTexture.Height), null, Color.White,
                    0, Vector2.Zero, SpriteEffects.None, .01f);

                #region draw powerup arrows
                if (game.player[1].pistolUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)upArrowVec[1].X, (int)upArrowVec[1].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                if (game.player[1].shotgunUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)leftArrowVec[1].X, (int)leftArrowVec[1].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                if (game.player[1].rocketUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)downArrowVec[1].X, (int)downArrowVec[1].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                if (game.player[1].machineUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)rightArrowVec[1].X, (int)rightArrowVec[1].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                #endregion

                #region gun sprites

                #region powerup indicators
                if (game.player[1].showUpgrade)
                {
                    spriteBatch.Draw(upgradeBoom, new Rectangle((int)(dpadVec[1].X + 35), (int)(dpadVec[1].Y - 15), upgradeBoom.Width, upgradeBoom.Height), null, Color.White, MathHelper.PiOver4, Vector2.Zero, SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, "Upgrade: " + game.player[1].upgradedString, new Vector2(dpadVec[1].X, dpadVec[1].Y + 70), Color.Blue);
                }
                else if (game.player[1].show1Up)
                {
                    spriteBatch.Draw(oneUpTexture, new Rectangle((int)(dpadVec[1].X + 35), (int)(dpadVec[1].Y - 15), oneUpTexture.Width, oneUpTexture.Height), null, Color.White, MathHelper.PiOver4, Vector2.Zero, SpriteEffects.None, 0);
                }
                #endregion

                #region draw gun logos on dpad
                spriteBatch.Draw(pLogo, new Rectangle((int)upArrowVec[1].X, (int)upArrowVec[1].Y, pLogo.Width, pLogo.Height), null, Color.White,
                    0, new Vector2(pLogo.Width / 2, pLogo.Height / 2), SpriteEffects.None, .001f);
                spriteBatch.Draw(sLogo, new Rectangle((int)leftArrowVec[1].X, (int)leftArrowVec[1].Y, sLogo.Width, sLogo.Height), null, Color.White,
                    0, new Vector2(sLogo.Width / 2, sLogo.Height / 2), SpriteEffects.None, .001f);

                spriteBatch.Draw(rLogo, new Rectangle((int)downArrowVec[1].X, (int)downArrowVec[1].Y, rLogo.Width, rLogo.Height), null, Color.White,
                    0, new Vector2(rLogo.Width / 2, rLogo.Height / 2), SpriteEffects.None, .001f);
                spriteBatch.Draw(mLogo, new Rectangle((int)rightArrowVec[1].X-4, (int)rightArrowVec[1].Y, mLogo.Width, mLogo.Height), null, Color.White,
                    0, new Vector2(mLogo.Width / 2, mLogo.Height / 2), SpriteEffects.None, .001f);

                
                #endregion

                #endregion

            }
            else
            {
                spriteBatch.DrawString(font, pressStartStrings[1], new Vector2(vec[1].X, vec[1].Y), Color.Black);
            }

            #endregion

            #region player 3

            // Third slot, same layout with yellow text.
            if (isPlaying[2])
            {
                spriteBatch.DrawString(font, gamerTag[2], new Vector2(vec[2].X, vec[2].Y), Color.Black);
                spriteBatch.DrawString(font, "Lives: " + lives[2].ToString(), new Vector2(vec[2].X, vec[0].Y + 30), Color.Yellow);
                spriteBatch.DrawString(font, "Cash: " + money[2].ToString(), new Vector2(vec[2].X, vec[2].Y + 60), Color.Yellow);

                spriteBatch.Draw(dPadTexture, new Rectangle((int)dpadVec[2].X, (int)dpadVec[2].Y, dPadTexture.Width, dPadTexture.Height), null, Color.White,
                    0, Vector2.Zero, SpriteEffects.None, .01f);

                #region draw powerup arrows
                if (game.player[2].pistolUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)upArrowVec[2].X, (int)upArrowVec[2].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                if (game.player[2].shotgunUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)leftArrowVec[2].X, (int)leftArrowVec[2].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                if (game.player[2].rocketUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)downArrowVec[2].X, (int)downArrowVec[2].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                if (game.player[2].machineUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)rightArrowVec[2].X, (int)rightArrowVec[2].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                #endregion

                #region gun sprites

                #region powerup indicators
                if (game.player[2].showUpgrade)
                {
                    spriteBatch.Draw(upgradeBoom, new Rectangle((int)(dpadVec[2].X + 35), (int)(dpadVec[2].Y - 15), upgradeBoom.Width, upgradeBoom.Height), null, Color.White, MathHelper.PiOver4, Vector2.Zero, SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, "Upgrade: " + game.player[2].upgradedString, new Vector2(dpadVec[2].X, dpadVec[2].Y + 70), Color.Yellow);
                }
                else if (game.player[2].show1Up)
                {
                    spriteBatch.Draw(oneUpTexture, new Rectangle((int)(dpadVec[2].X + 35), (int)(dpadVec[2].Y - 15), oneUpTexture.Width, oneUpTexture.Height), null, Color.White, MathHelper.PiOver4, Vector2.Zero, SpriteEffects.None, 0);
                }
                #endregion

                #region draw gun logos on dpad
                spriteBatch.Draw(pLogo, new Rectangle((int)upArrowVec[2].X, (int)upArrowVec[2].Y, pLogo.Width, pLogo.Height), null, Color.White,
                    0, new Vector2(pLogo.Width / 2, pLogo.Height / 2), SpriteEffects.None, .001f);
                spriteBatch.Draw(sLogo, new Rectangle((int)leftArrowVec[2].X, (int)leftArrowVec[2].Y, sLogo.Width, sLogo.Height), null, Color.White,
                    0, new Vector2(sLogo.Width / 2, sLogo.Height / 2), SpriteEffects.None, .001f);

                spriteBatch.Draw(rLogo, new Rectangle((int)downArrowVec[2].X, (int)downArrowVec[2].Y, rLogo.Width, rLogo.Height), null, Color.White,
                    0, new Vector2(rLogo.Width / 2, rLogo.Height / 2), SpriteEffects.None, .001f);
                spriteBatch.Draw(mLogo, new Rectangle((int)rightArrowVec[2].X -4, (int)rightArrowVec[2].Y, mLogo.Width, mLogo.Height), null, Color.White,
                    0, new Vector2(mLogo.Width / 2, mLogo.Height / 2), SpriteEffects.None, .001f);

               
                #endregion

                #endregion


            }
            else
            {
                spriteBatch.DrawString(font, pressStartStrings[2], new Vector2(vec[2].X, vec[2].Y), Color.Black);
            }

            #endregion

            #region player 4
            // Fourth slot, same layout with green text; it sits in the rightmost column of the
            // safe area.
            if (isPlaying[3])
            {
                spriteBatch.DrawString(font, gamerTag[3], new Vector2(vec[3].X, vec[3].Y), Color.Black);
                spriteBatch.DrawString(font, "Lives: " + lives[3].ToString(), new Vector2(vec[3].X, vec[3].Y + 30), Color.Green);
                spriteBatch.DrawString(font, "Cash: " + money[3].ToString(), new Vector2(vec[3].X, vec[3].Y + 60), Color.Green);

                spriteBatch.Draw(dPadTexture, new Rectangle((int)dpadVec[3].X, (int)dpadVec[3].Y, dPadTexture.Width, dPadTexture.Height), null, Color.White,
                    0, Vector2.Zero, SpriteEffects.None, .01f);

                #region draw powerup arrows
                if (game.player[3].pistolUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)upArrowVec[3].X, (int)upArrowVec[3].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                if (game.player[3].shotgunUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)leftArrowVec[3].X, (int)leftArrowVec[3].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                if (game.player[3].rocketUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)downArrowVec[3].X, (int)downArrowVec[3].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                if (game.player[3].machineUpgrade)
                {
                    spriteBatch.Draw(arrowTexture, new Rectangle((int)rightArrowVec[3].X, (int)rightArrowVec[3].Y, arrowTexture.Width, arrowTexture.Height), null, Color.White,
                   0, new Vector2(arrowTexture.Width / 2, arrowTexture.Height / 2), SpriteEffects.None, .0001f);
                }
                #endregion

                #region gun sprites

                #region powerup indicators
                if (game.player[3].showUpgrade)
                {
                    spriteBatch.Draw(upgradeBoom, new Rectangle((int)(dpadVec[3].X + 35), (int)(dpadVec[3].Y - 15), upgradeBoom.Width, upgradeBoom.Height), null, Color.White, MathHelper.PiOver4, Vector2.Zero, SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, "Upgrade: " + game.player[3].upgradedString, new Vector2(dpadVec[3].X, dpadVec[3].Y + 70), Color.Green);
                }
                else if (game.player[3].show1Up)
                {
                    spriteBatch.Draw(oneUpTexture, new Rectangle((int)(dpadVec[3].X + 35), (int)(dpadVec[3].Y - 15), oneUpTexture.Width, oneUpTexture.Height), null, Color.White, MathHelper.PiOver4, Vector2.Zero, SpriteEffects.None, 0);
                }
                #endregion

                #region draw gun logos on dpad
                spriteBatch.Draw(pLogo, new Rectangle((int)upArrowVec[3].X, (int)upArrowVec[3].Y, pLogo.Width, pLogo.Height), null, Color.White,
                    0, new Vector2(pLogo.Width / 2, pLogo.Height / 2), SpriteEffects.None, .001f);
                spriteBatch.Draw(sLogo, new Rectangle((int)leftArrowVec[3].X, (int)leftArrowVec[3].Y, sLogo.Width, sLogo.Height), null, Color.White,
                    0, new Vector2(sLogo.Width / 2, sLogo.Height / 2), SpriteEffects.None, .001f);

                spriteBatch.Draw(rLogo, new Rectangle((int)downArrowVec[3].X, (int)downArrowVec[3].Y, rLogo.Width, rLogo.Height), null, Color.White,
                    0, new Vector2(rLogo.Width / 2, rLogo.Height / 2), SpriteEffects.None, .001f);
                spriteBatch.Draw(mLogo, new Rectangle((int)rightArrowVec[3].X-4, (int)rightArrowVec[3].Y, mLogo.Width, mLogo.Height), null, Color.White,
                    0, new Vector2(mLogo.Width / 2, mLogo.Height / 2), SpriteEffects.None, .001f);

                
                #endregion

                #endregion
            }
            else
            {
                // As with the other slots, the text comes from pressStartStrings, so it reads
                // "Dead!" or "Press Start" depending on the lives copied in the last Update.
                spriteBatch.DrawString(font, pressStartStrings[3], new Vector2(vec[3].X, vec[3].Y), Color.Black);
            }

            #endregion
        }

        #endregion
    }
}
