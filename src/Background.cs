/*
 * Draws a background texture at its native size, shifted against the camera, and otherwise defers
 * to the base object.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Notebook_Shooter
{
    public class Background : BaseObject
    {
        public override void Update(Engine game)
        {
            base.Update(game);
        }

        public override void Draw(SpriteBatch spriteBatch, Camera camera)
        {
            // Negating the camera position scrolls the background the other way, so a camera at
            // (100, 50) draws its corner at (-100, -50); layer depth 1 places it furthest back
            // when the batch sorts by depth.
            spriteBatch.Draw(spriteTexture, new Rectangle((int)-camera.Position.X, (int)-camera.Position.Y, spriteTexture.Width, spriteTexture.Height), null, Color.White, rotation, Vector2.Zero, SpriteEffects.None, 1f);
            base.Draw(spriteBatch, camera);
        }
    }
}
