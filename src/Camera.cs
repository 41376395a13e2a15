/*
 * Tracks a viewport offset into the world, with one flag that records any movement and four that
 * record pushing against the map edges. Each Move method changes one axis by dist in a fixed
 * direction, but only while the position is still inside that axis's limit; once past it, the
 * method sets the matching limit flag instead.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Notebook_Shooter
{
    public class Camera
    {
        public Vector2 positionValue;
        private bool isMovingUsingScreenAxis;
        /// <summary>
        /// Set by Position and by the Move methods; only ResetChanged clears it.
        /// </summary>
        public bool cameraChanged;
        /// <summary>
        /// This class sets the limit flags but never clears them.
        /// </summary>
        public bool hitLeftLimits;
        public bool hitRightLimits;
        public bool hitTopLimits;
        public bool hitBottomLimits;

        public Camera()
        {
            positionValue = Vector2.Zero;
        }

        public void ResetChanged()
        {
            cameraChanged = false;
        }

        public Vector2 Position
        {
            get { return positionValue; }
            set
            {
                // Assigning the same value leaves cameraChanged untouched.
                if (positionValue != value)
                {
                    cameraChanged = true;
                    positionValue = value;
                }
            }
        }

        public bool IsChanged
        {
            get { return cameraChanged; }
        }

        public void MoveRight(ref float dist)
        {
            // Any non-zero dist marks the camera changed, even when the limit blocks the move.
            if (dist != 0)
            {
                cameraChanged = true;
                // The limit is tested before moving, so X can overshoot: at X 5 with dist 8 it
                // becomes -3, and only the next call sets hitLeftLimits.
                if (positionValue.X > 0)
                {
                    positionValue.X -= dist;
                }
                else
                {
                    hitLeftLimits = true;
                }
            }
        }
        public void MoveLeft(ref float dist)
        {
            if (dist != 0)
            {
                cameraChanged = true;
                // The upper X limit of 1122 is checked the same way, so X may pass it by up to one
                // dist.
                if (positionValue.X < 1122)
                {
                    positionValue.X += dist;
                }
                else
                {
                    hitRightLimits = true;
                }
            }
        }
        public void MoveUp(ref float dist)
        {
            if (dist != 0)
            {
                cameraChanged = true;
                if (positionValue.Y < 2705)
                {
                    positionValue.Y += dist;
                }
                else
                {
                    hitBottomLimits = true;
                }
            }
        }
        public void MoveDown(ref float dist)
        {
            if (dist != 0)
            {
                cameraChanged = true;
                if (positionValue.Y > 0)
                {
                    positionValue.Y -= dist;
                }
                else
                {
                    hitTopLimits = true;
                }
            }
        }

        public bool MoveUsingScreenAxis
        {
            get { return isMovingUsingScreenAxis; }
            set { isMovingUsingScreenAxis = value; }
        }
    }
}
