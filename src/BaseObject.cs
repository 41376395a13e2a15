using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Notebook_Shooter
{
    /// <summary>
    /// The state every object in the field shares. Positions are field coordinates; subclasses
    /// draw at spritePosition minus the camera position.
    /// </summary>
    public class BaseObject
    {
        public Texture2D spriteTexture;
        public Vector2 spritePosition;
        public Rectangle spriteRectangle;
        public SpriteEffects spriteEffects = SpriteEffects.None;
        public float rotation;
        public float speed;
        public float turnSpeed;
        public Vector2 direction;
        public bool isVisible;

        public BoundingSphere targetArea;
        public BoundingSphere CollisionArea;

        public virtual void LoadContent(ContentManager contentManager)
        {
        }

        public virtual void Update(Engine game)
        {
        }

        public virtual void Draw(SpriteBatch spriteBatch, Camera camera)
        {
        }

        public void SetTexture(Texture2D texture)
        {
            spriteTexture = texture;
        }

        public void SetPosition(Vector2 position)
        {
            spritePosition = position;
        }

        public void SetRotation(float inRotation)
        {
            rotation = inRotation;
        }

        /// <summary>
        /// Wraps an angle into -pi..pi, so a turn always takes the shorter way round.
        /// </summary>
        public float WrapAngle(float radians)
        {
            return MathHelper.WrapAngle(radians);
        }
    }
}
